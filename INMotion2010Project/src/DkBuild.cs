using System;

public class DkBuild
{
    //our buffer page number
    internal const int buffPageNum = 317;

    //our dream key encrypt table
    int[] freakEncArray ={
		4, 12, 17, 28, 25, 19,  5, 9,
		31, 14, 11, 13, 23, 20, 22, 21,
		18, 27,  1,  8, 26, 15,  0, 24,
		7, 10,  2, 30, 29, 16,  6,  3};

    [System.Runtime.InteropServices.DllImport("slss.dll")]
    extern static Int16 zv(); 				//detect signal - DK2 method
    [System.Runtime.InteropServices.DllImport("slss.dll")]
    extern static char zh(int indexNum, Int16 pageNum, out Int16 errcode);	//get char using signal
    [System.Runtime.InteropServices.DllImport("slss.dll")]
    extern static Int16 zc(int indexNum);				//Check if DreamKey is attached
    [System.Runtime.InteropServices.DllImport("slss.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    extern static Int16 zu(int indexNum,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]string outmsg);			//print a message
    [System.Runtime.InteropServices.DllImport("slss.dll")]
    extern static Int16 zw(int indexNum, Int16 numRuns);				//set expire number
    [System.Runtime.InteropServices.DllImport("slss.dll")]
    extern static Int16 zy(int indexNum, Int16 numDays ,int fixtime); //set expire date

    public short loadDreamKey()
    {
        short ret;
        // Only driver version 27 is accepted. A newer driver gives -1 and an older one gives -2.
        int valTest = (int)zv();
        if (valTest > 27) { ret = -1; }// Driver too new}
        else if (valTest < 27) { ret = (-2); }// Driver too old}
        else { ret = 1; }// driver correct version}
        return ret;

    }

    public void unloadDreamKey()
    {
    }

    /// <summary>
    /// convert our letter to integer
    /// - a routine to convert the letter given by the dreamkey into a index
    /// </summary> 
    /// <param name="c">the letter given</param>
    /// <returns></returns> 
    private int convertLetter( char c )
    {
        // Any character outside the accepted set keeps this value of 32. That is one past the last
        // index of freakEncArray.
        int num = 32;

        // conversion letter to num

        // 0
        if( c == '0' || c == 'O' || c == 'o' )
        {
            num = 0;
        }

        // 1
        if( c == '1' || c == 'I' || c == 'i' )
        {
            num = 1;
        }

        // 2
        if( c == '2' || c == 'Z' || c == 'z' )
        {
            num = 2;
        }

        // 3
        if( c == '3' )
        {
            num = 3;
        }

        // 4 ( not a possible 4 for h , etc )
        if( c == '4' )
        {
            num = 4;
        }

        // 5
        if( c == '5' || c == 'S' || c == 's' )
        {
            num = 5;
        }

        // 6
        if( c == '6' )
        {
            num = 6;
        }

        // 7 
        if( c == '7' )
        {
            num = 7;
        }

        // 8
        if( c == '8' )
        {
            num = 8;
        }

        // 9
        if( c == '9' )
        {
            num = 9;
        }


        // A
        if( c == 'A' || c == 'a' )
        {
            num = 10;
        }

        // B
        if( c == 'B' || c == 'b' )
        {
            num = 11;
        }

        // C
        if( c == 'C' || c == 'c' )
        {
            num = 12;
        }

        // D
        if( c == 'D' || c == 'd' )
        {
            num = 13;
        }

        // E
        if( c == 'E' || c == 'e' )
        {
            num = 14;
        }

        // F
        if( c == 'F' || c == 'f' )
        {
            num = 15;
        }

        // G
        if( c == 'G' || c == 'g' )
        {
            num = 16;
        }

        // H
        if( c == 'H' || c == 'h' )
        {
            num = 17;
        }

        // J
        if( c == 'J' || c == 'j' )
        {
            num = 18;
        }

        // K
        if( c == 'K' || c == 'k' )
        {
            num = 19;
        }

        // L
        if( c == 'L' || c == 'l' )
        {
            num = 20;
        }

        // M
        if( c == 'M' || c == 'm' )
        {
            num = 21;
        }

        // N
        if( c == 'N' || c == 'n' )
        {
            num = 22;
        }

        // P
        if( c == 'P' || c == 'p' )
        {
            num = 23;
        }

        // Q
        if( c == 'Q' || c == 'q' )
        {
            num = 24;
        }

        // R
        if( c == 'R' || c == 'r' )
        {
            num = 25;
        }


        // T
        if( c == 'T' || c == 't' )
        {
            num = 26;
        }

        // U
        if( c == 'U' || c == 'u' )
        {
            num = 27;
        }

        // V
        if( c == 'V' || c == 'v' )
        {
            num = 28;
        }

        // W
        if( c == 'W' || c == 'w' )
        {
            num = 29;
        }

        // X
        if( c == 'X' || c == 'x' )
        {
            num = 30;
        }

        // Y
        if( c == 'Y' || c == 'y' )
        {
            num = 31;
        }

        //a return of 32 is not good.
        return num;

    }


    /// <summary>
    /// Check how many trials left
    /// - routine to make sure its OK to run n write/read trials
    /// </summary>
    /// <param name="trialCount">the number of trials to check</param>
    /// <returns></returns>        
    public Int16 CheckTrialsLeft(Int16 trialCount)
    {
        Int16 rc = 0;
        // A count of zero or less never reaches the key, and 0 is returned. The page value 317 is
        // the same as buffPageNum.
        if (trialCount > 0) { rc = zw(317, trialCount); }
        return rc;
    }

    public Int16 CheckTimeLeft(string today, Int16 passDays)
    {
        Int16 rc = 0;
        // Only the numeric value of the first character of today is passed on. An empty string
        // throws an index exception here before the key is called.
        Int16 numDays = (Int16)today[0];
        rc = zy(317, numDays, passDays);
        return rc;
    }

    /// <summary>
    /// Each of positions 1 to 3 is paired with the position three further on (1 with 4, 2 with 5, 3
    /// with 6). A pair matches when the table entry at the second letter's index equals the first
    /// letter's index. For example, 'C' gives 12 and freakEncArray[1] is 12, so its partner must be
    /// '1', 'I' or 'i'. The return value counts mismatches, with 0 meaning every pair matched.
    /// </summary>
    private int dk3CheckDecrypt()
    {
        //for the DK3 buffer, decrypt the buffer and return the index number of the
        //next buffer to read

        //error
        Int16 err;
        int num1;
        char c1;
        int num2;
        char c2;
        int badDecVal = 0;
        int goodDecVal = 0;
        for (Int16 freakByteScanCounter = 1; freakByteScanCounter <= 3; freakByteScanCounter++)
        {
            Int16 scanCounter;

            c1 = zh(buffPageNum, freakByteScanCounter, out err);
            if (err == 1)
            {
                num1 = convertLetter(c1);
                scanCounter = freakByteScanCounter;
                scanCounter = (Int16)(scanCounter + 1);
                scanCounter = (Int16)(scanCounter + 1);
                scanCounter = (Int16)(scanCounter + 1);
                c2 = zh(buffPageNum, scanCounter, out err);
                num2 = convertLetter(c2);

                //use DK3 buffer to decrypt
                int decVal = freakEncArray[num2];

                if (decVal != num1) { badDecVal = badDecVal + 1; }
                else { goodDecVal = goodDecVal + 1; }
            }
            else { badDecVal = -1; }
        }
        return badDecVal;
    }

    /// <summary>
    /// Check for DreamKey w/ encryption buffer check
    /// - routine to make sure DreamKey is attachedand verifies the dog encryption buffer
    /// </summary>
    /// <returns>bool pass - returns true if passed</returns>        
    /// 
    public bool CheckDreamKey()
    {
        //for the DK2 or DK3 method, check if attached and decrypt the buffer
        int checkTemp; // int not short

        int badCheckAmt = 0;
        int goodCheckAmt = 0;

        checkTemp = zc(buffPageNum);

        //zc is the function to call
        if (checkTemp != 0) { badCheckAmt++; } else { goodCheckAmt++; }

        checkTemp = dk3CheckDecrypt();
        if (checkTemp != 0) { badCheckAmt++; } else { goodCheckAmt++; }

        bool rvTemp;

        //if all checks are ok leavei this part of the function
        if (badCheckAmt == 0) { rvTemp = true; } else { rvTemp = false; }
        return rvTemp;
    }


    public Int16 PromptDreamKey(string promptMessage)
    {
        // zu is the signeture to call
        string errorMessage;
        // Both branches below overwrite this value, so -100 is never returned.
        Int16 zutest = -100;
        if (promptMessage == "")
        {
            zutest = zu(buffPageNum, "");
        }
        else
        {
            errorMessage = promptMessage;
            zutest = zu(buffPageNum, errorMessage);
        }

        return zutest;

    }

    /// <summary>
    /// Get execution amount from DreamKey
    /// </summary>
    /// <param name="count">reference to Int32 to return execution count in</param>
    /// <returns>1 = success, != 1 = error</returns>
    public int getActivationNumber(ref int count)
    {
        //variables used
        char buffChar;
        short errcode = 0;

        //first get the buffer content
        buffChar = zh(buffPageNum, 0, out errcode);

        //if we didnt have an err
        if (errcode == 1)
        {
            count = convertLetter(buffChar);
            // The table entry is subtracted from 31. For example, letter '0' gives index 0,
            // freakEncArray[0] is 4, and the count is 27.
            count = (31 - freakEncArray[count]); //where the encrypt buff is using index's
        }
        else
        {
            count = 0;
        }

        return (errcode);
    }
}
