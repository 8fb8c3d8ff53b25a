using System;
namespace INMotion2010Project
{
    partial class ShowSimulationAndPlaybackDeckCmdDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowSimulationAndPlaybackDeckCmdDlg));
            this.cmdShowTranscript = new System.Windows.Forms.Button();
            this.chkSimulation = new System.Windows.Forms.CheckBox();
            this.txtFrameInterval = new System.Windows.Forms.TextBox();
            this.cmdStopSimulation = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.panelSimulation = new System.Windows.Forms.Panel();
            this.cmdPreviousInputState = new System.Windows.Forms.Button();
            this.cmdNextInputState = new System.Windows.Forms.Button();
            this.cmdSimulate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtErrorTolerance = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSimulationStartTime = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSimulationEndTime = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.richTextTranscript = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkPlayback = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.trackBarPlaybackSpeed = new System.Windows.Forms.TrackBar();
            this.cmdLoop = new System.Windows.Forms.Button();
            this.cmdPlaybackSettings = new System.Windows.Forms.Button();
            this.cmdRecord = new System.Windows.Forms.Button();
            this.cmdPlayB = new System.Windows.Forms.Button();
            this.cmdPlay = new System.Windows.Forms.Button();
            this.cmdStepF = new System.Windows.Forms.Button();
            this.panelPlayback = new System.Windows.Forms.Panel();
            this.cmdStepB = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdPlayBB = new System.Windows.Forms.Button();
            this.cmdPlayFF = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelSimulation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackSpeed)).BeginInit();
            this.panelPlayback.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdShowTranscript
            // 
            this.cmdShowTranscript.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdShowTranscript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdShowTranscript.Location = new System.Drawing.Point(72, 8);
            this.cmdShowTranscript.Name = "cmdShowTranscript";
            this.cmdShowTranscript.Size = new System.Drawing.Size(26, 26);
            this.cmdShowTranscript.TabIndex = 33;
            this.toolTip1.SetToolTip(this.cmdShowTranscript, "Show / Hide Simulation Progress and Messages");
            this.cmdShowTranscript.UseVisualStyleBackColor = true;
            this.cmdShowTranscript.Click += new System.EventHandler(this.cmdShowTranscript_Click);
            // 
            // chkSimulation
            // 
            this.chkSimulation.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkSimulation.AutoSize = true;
            this.chkSimulation.Image = ((System.Drawing.Image)(resources.GetObject("chkSimulation.Image")));
            this.chkSimulation.Location = new System.Drawing.Point(40, 8);
            this.chkSimulation.Name = "chkSimulation";
            this.chkSimulation.Size = new System.Drawing.Size(38, 38);
            this.chkSimulation.TabIndex = 36;
            this.toolTip1.SetToolTip(this.chkSimulation, "Show Simulator Deck");
            this.chkSimulation.UseVisualStyleBackColor = true;
            this.chkSimulation.CheckedChanged += new System.EventHandler(this.chkSimulation_CheckedChanged);
            // 
            // txtFrameInterval
            // 
            this.txtFrameInterval.Location = new System.Drawing.Point(9, 34);
            this.txtFrameInterval.Name = "txtFrameInterval";
            this.txtFrameInterval.Size = new System.Drawing.Size(60, 20);
            this.txtFrameInterval.TabIndex = 18;
            this.toolTip1.SetToolTip(this.txtFrameInterval, "Time Interval Between Frames");
            this.txtFrameInterval.TextChanged += new System.EventHandler(this.txtFrameInterval_TextChanged);
            // 
            // cmdStopSimulation
            // 
            this.cmdStopSimulation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdStopSimulation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStopSimulation.Location = new System.Drawing.Point(104, 8);
            this.cmdStopSimulation.Name = "cmdStopSimulation";
            this.cmdStopSimulation.Size = new System.Drawing.Size(26, 26);
            this.cmdStopSimulation.TabIndex = 32;
            this.toolTip1.SetToolTip(this.cmdStopSimulation, "Stop Simulation");
            this.cmdStopSimulation.UseVisualStyleBackColor = true;
            this.cmdStopSimulation.Click += new System.EventHandler(this.cmdStopSimulation_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 29;
            this.label5.Text = "Interval";
            // 
            // panelSimulation
            // 
            this.panelSimulation.Controls.Add(this.cmdPreviousInputState);
            this.panelSimulation.Controls.Add(this.cmdNextInputState);
            this.panelSimulation.Controls.Add(this.cmdShowTranscript);
            this.panelSimulation.Controls.Add(this.cmdStopSimulation);
            this.panelSimulation.Controls.Add(this.cmdSimulate);
            this.panelSimulation.Controls.Add(this.groupBox1);
            this.panelSimulation.Controls.Add(this.groupBox4);
            this.panelSimulation.Location = new System.Drawing.Point(12, 70);
            this.panelSimulation.Name = "panelSimulation";
            this.panelSimulation.Size = new System.Drawing.Size(170, 155);
            this.panelSimulation.TabIndex = 39;
            // 
            // cmdPreviousInputState
            // 
            this.cmdPreviousInputState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdPreviousInputState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPreviousInputState.Location = new System.Drawing.Point(8, 8);
            this.cmdPreviousInputState.Name = "cmdPreviousInputState";
            this.cmdPreviousInputState.Size = new System.Drawing.Size(26, 26);
            this.cmdPreviousInputState.TabIndex = 35;
            this.toolTip1.SetToolTip(this.cmdPreviousInputState, "Go to Previous Input State");
            this.cmdPreviousInputState.UseVisualStyleBackColor = true;
            this.cmdPreviousInputState.Click += new System.EventHandler(this.cmdPreviousInputState_Click);
            // 
            // cmdNextInputState
            // 
            this.cmdNextInputState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdNextInputState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdNextInputState.Location = new System.Drawing.Point(40, 8);
            this.cmdNextInputState.Name = "cmdNextInputState";
            this.cmdNextInputState.Size = new System.Drawing.Size(26, 26);
            this.cmdNextInputState.TabIndex = 34;
            this.toolTip1.SetToolTip(this.cmdNextInputState, "Go to Next Input State");
            this.cmdNextInputState.UseVisualStyleBackColor = true;
            this.cmdNextInputState.Click += new System.EventHandler(this.cmdNextInputState_Click);
            // 
            // cmdSimulate
            // 
            this.cmdSimulate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdSimulate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSimulate.Location = new System.Drawing.Point(136, 8);
            this.cmdSimulate.Name = "cmdSimulate";
            this.cmdSimulate.Size = new System.Drawing.Size(26, 26);
            this.cmdSimulate.TabIndex = 31;
            this.toolTip1.SetToolTip(this.cmdSimulate, "Start Simulation");
            this.cmdSimulate.UseVisualStyleBackColor = true;
            this.cmdSimulate.Click += new System.EventHandler(this.cmdSimulate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtFrameInterval);
            this.groupBox1.Controls.Add(this.txtErrorTolerance);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(89, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(78, 112);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setting";
            // 
            // txtErrorTolerance
            // 
            this.txtErrorTolerance.Location = new System.Drawing.Point(8, 80);
            this.txtErrorTolerance.Name = "txtErrorTolerance";
            this.txtErrorTolerance.Size = new System.Drawing.Size(60, 20);
            this.txtErrorTolerance.TabIndex = 19;
            this.toolTip1.SetToolTip(this.txtErrorTolerance, "Error Tolerance : Values e^ -6 to e^ -8 are Appropriate");
            this.txtErrorTolerance.TextChanged += new System.EventHandler(this.txtErrorTolerance_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Tolerance";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtSimulationStartTime);
            this.groupBox4.Controls.Add(this.txtSimulationEndTime);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new System.Drawing.Point(3, 40);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(77, 112);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Time";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Start";
            // 
            // txtSimulationStartTime
            // 
            this.txtSimulationStartTime.Location = new System.Drawing.Point(9, 34);
            this.txtSimulationStartTime.Name = "txtSimulationStartTime";
            this.txtSimulationStartTime.Size = new System.Drawing.Size(60, 20);
            this.txtSimulationStartTime.TabIndex = 18;
            this.toolTip1.SetToolTip(this.txtSimulationStartTime, "Start Time of Simulation");
            this.txtSimulationStartTime.TextChanged += new System.EventHandler(this.txtSimulationStartTime_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "End";
            // 
            // txtSimulationEndTime
            // 
            this.txtSimulationEndTime.Location = new System.Drawing.Point(9, 80);
            this.txtSimulationEndTime.Name = "txtSimulationEndTime";
            this.txtSimulationEndTime.Size = new System.Drawing.Size(60, 20);
            this.txtSimulationEndTime.TabIndex = 19;
            this.toolTip1.SetToolTip(this.txtSimulationEndTime, "End Time of Simulation");
            this.txtSimulationEndTime.TextChanged += new System.EventHandler(this.txtSimulationEndTime_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblStatus);
            this.groupBox2.Location = new System.Drawing.Point(8, 35);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(72, 36);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Frame";
            this.toolTip1.SetToolTip(this.groupBox2, "Current Frame Number");
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStatus.Location = new System.Drawing.Point(6, 16);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(42, 13);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.Text = "50/101";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblTime);
            this.groupBox3.Location = new System.Drawing.Point(86, 35);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(77, 36);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Time";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTime.Location = new System.Drawing.Point(5, 15);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(39, 13);
            this.lblTime.TabIndex = 15;
            this.lblTime.Text = "0.02/1";
            this.toolTip1.SetToolTip(this.lblTime, "Current Time");
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
            this.trackBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.trackBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.trackBar1.Enabled = false;
            this.trackBar1.LargeChange = 10;
            this.trackBar1.Location = new System.Drawing.Point(0, 0);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(170, 50);
            this.trackBar1.TabIndex = 10;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTip1.SetToolTip(this.trackBar1, "Progress of Playback");
            // 
            // richTextTranscript
            // 
            this.richTextTranscript.BackColor = System.Drawing.SystemColors.Window;
            this.richTextTranscript.Location = new System.Drawing.Point(200, 0);
            this.richTextTranscript.Name = "richTextTranscript";
            this.richTextTranscript.ReadOnly = true;
            this.richTextTranscript.Size = new System.Drawing.Size(345, 237);
            this.richTextTranscript.TabIndex = 40;
            this.richTextTranscript.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(131, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Fast";
            // 
            // chkPlayback
            // 
            this.chkPlayback.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPlayback.AutoSize = true;
            this.chkPlayback.Image = ((System.Drawing.Image)(resources.GetObject("chkPlayback.Image")));
            this.chkPlayback.Location = new System.Drawing.Point(117, 8);
            this.chkPlayback.Name = "chkPlayback";
            this.chkPlayback.Size = new System.Drawing.Size(38, 38);
            this.chkPlayback.TabIndex = 37;
            this.toolTip1.SetToolTip(this.chkPlayback, "Show Playback Deck");
            this.chkPlayback.UseVisualStyleBackColor = true;
            this.chkPlayback.CheckedChanged += new System.EventHandler(this.chkPlayback_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.trackBarPlaybackSpeed);
            this.groupBox5.Location = new System.Drawing.Point(15, 240);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(164, 74);
            this.groupBox5.TabIndex = 31;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Playback Speed";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Slow";
            // 
            // trackBarPlaybackSpeed
            // 
            this.trackBarPlaybackSpeed.Dock = System.Windows.Forms.DockStyle.Top;
            this.trackBarPlaybackSpeed.LargeChange = 1;
            this.trackBarPlaybackSpeed.Location = new System.Drawing.Point(3, 16);
            this.trackBarPlaybackSpeed.Maximum = 4;
            this.trackBarPlaybackSpeed.Name = "trackBarPlaybackSpeed";
            this.trackBarPlaybackSpeed.Size = new System.Drawing.Size(158, 50);
            this.trackBarPlaybackSpeed.TabIndex = 0;
            this.trackBarPlaybackSpeed.Scroll += new System.EventHandler(this.trackBarPlaybackSpeed_Scroll);
            // 
            // cmdLoop
            // 
            this.cmdLoop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdLoop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdLoop.Location = new System.Drawing.Point(105, 120);
            this.cmdLoop.Name = "cmdLoop";
            this.cmdLoop.Size = new System.Drawing.Size(26, 26);
            this.cmdLoop.TabIndex = 30;
            this.toolTip1.SetToolTip(this.cmdLoop, "Play in Loop");
            this.cmdLoop.UseVisualStyleBackColor = true;
            this.cmdLoop.Click += new System.EventHandler(this.cmdLoop_Click);
            // 
            // cmdPlaybackSettings
            // 
            this.cmdPlaybackSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdPlaybackSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlaybackSettings.Location = new System.Drawing.Point(73, 120);
            this.cmdPlaybackSettings.Name = "cmdPlaybackSettings";
            this.cmdPlaybackSettings.Size = new System.Drawing.Size(26, 26);
            this.cmdPlaybackSettings.TabIndex = 29;
            this.toolTip1.SetToolTip(this.cmdPlaybackSettings, "Speed Settings");
            this.cmdPlaybackSettings.UseVisualStyleBackColor = true;
            this.cmdPlaybackSettings.Click += new System.EventHandler(this.cmdPlaybackSettings_Click);
            // 
            // cmdRecord
            // 
            this.cmdRecord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRecord.Location = new System.Drawing.Point(40, 120);
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(26, 26);
            this.cmdRecord.TabIndex = 28;
            this.toolTip1.SetToolTip(this.cmdRecord, "Record Video");
            this.cmdRecord.UseVisualStyleBackColor = true;
            this.cmdRecord.Click += new System.EventHandler(this.cmdRecord_Click);
            // 
            // cmdPlayB
            // 
            this.cmdPlayB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdPlayB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayB.Location = new System.Drawing.Point(8, 88);
            this.cmdPlayB.Name = "cmdPlayB";
            this.cmdPlayB.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayB.TabIndex = 24;
            this.toolTip1.SetToolTip(this.cmdPlayB, "Play Backward");
            this.cmdPlayB.UseVisualStyleBackColor = true;
            this.cmdPlayB.Click += new System.EventHandler(this.cmdPlayB_Click);
            // 
            // cmdPlay
            // 
            this.cmdPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlay.Location = new System.Drawing.Point(137, 88);
            this.cmdPlay.Name = "cmdPlay";
            this.cmdPlay.Size = new System.Drawing.Size(26, 26);
            this.cmdPlay.TabIndex = 22;
            this.toolTip1.SetToolTip(this.cmdPlay, "Play Forward");
            this.cmdPlay.UseVisualStyleBackColor = true;
            this.cmdPlay.Click += new System.EventHandler(this.cmdPlay_Click);
            // 
            // cmdStepF
            // 
            this.cmdStepF.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdStepF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStepF.Location = new System.Drawing.Point(105, 88);
            this.cmdStepF.Name = "cmdStepF";
            this.cmdStepF.Size = new System.Drawing.Size(26, 26);
            this.cmdStepF.TabIndex = 21;
            this.toolTip1.SetToolTip(this.cmdStepF, "Step Forward");
            this.cmdStepF.UseVisualStyleBackColor = true;
            this.cmdStepF.Click += new System.EventHandler(this.cmdStepF_Click);
            // 
            // panelPlayback
            // 
            this.panelPlayback.Controls.Add(this.groupBox2);
            this.panelPlayback.Controls.Add(this.groupBox3);
            this.panelPlayback.Controls.Add(this.cmdPlayB);
            this.panelPlayback.Controls.Add(this.cmdLoop);
            this.panelPlayback.Controls.Add(this.trackBar1);
            this.panelPlayback.Controls.Add(this.cmdStepF);
            this.panelPlayback.Controls.Add(this.cmdPlaybackSettings);
            this.panelPlayback.Controls.Add(this.cmdPlay);
            this.panelPlayback.Controls.Add(this.cmdRecord);
            this.panelPlayback.Controls.Add(this.cmdStepB);
            this.panelPlayback.Controls.Add(this.cmdStop);
            this.panelPlayback.Controls.Add(this.cmdPlayBB);
            this.panelPlayback.Controls.Add(this.cmdPlayFF);
            this.panelPlayback.Location = new System.Drawing.Point(12, 70);
            this.panelPlayback.Name = "panelPlayback";
            this.panelPlayback.Size = new System.Drawing.Size(170, 155);
            this.panelPlayback.TabIndex = 38;
            // 
            // cmdStepB
            // 
            this.cmdStepB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdStepB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStepB.Location = new System.Drawing.Point(40, 88);
            this.cmdStepB.Name = "cmdStepB";
            this.cmdStepB.Size = new System.Drawing.Size(26, 26);
            this.cmdStepB.TabIndex = 23;
            this.toolTip1.SetToolTip(this.cmdStepB, "Step Backward");
            this.cmdStepB.UseVisualStyleBackColor = true;
            this.cmdStepB.Click += new System.EventHandler(this.cmdStepB_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStop.Location = new System.Drawing.Point(73, 88);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(26, 26);
            this.cmdStop.TabIndex = 27;
            this.toolTip1.SetToolTip(this.cmdStop, "Stop");
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdPlayBB
            // 
            this.cmdPlayBB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayBB.Location = new System.Drawing.Point(8, 120);
            this.cmdPlayBB.Name = "cmdPlayBB";
            this.cmdPlayBB.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayBB.TabIndex = 25;
            this.toolTip1.SetToolTip(this.cmdPlayBB, "First Frame");
            this.cmdPlayBB.UseVisualStyleBackColor = true;
            this.cmdPlayBB.Click += new System.EventHandler(this.cmdPlayBB_Click);
            // 
            // cmdPlayFF
            // 
            this.cmdPlayFF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayFF.Location = new System.Drawing.Point(137, 120);
            this.cmdPlayFF.Name = "cmdPlayFF";
            this.cmdPlayFF.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayFF.TabIndex = 26;
            this.toolTip1.SetToolTip(this.cmdPlayFF, "Last Frame");
            this.cmdPlayFF.UseVisualStyleBackColor = true;
            this.cmdPlayFF.Click += new System.EventHandler(this.cmdPlayFF_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(34, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 13);
            this.label7.TabIndex = 41;
            this.label7.Text = "Simulator";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(111, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 13);
            this.label8.TabIndex = 42;
            this.label8.Text = "Playback";
            // 
            // ShowSimulationAndPlaybackDeckCmdDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 239);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.chkSimulation);
            this.Controls.Add(this.chkPlayback);
            this.Controls.Add(this.richTextTranscript);
            this.Controls.Add(this.panelSimulation);
            this.Controls.Add(this.panelPlayback);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ShowSimulationAndPlaybackDeckCmdDlg";
            this.Text = " IN-Motion Player";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowSimulationAndPlaybackDeckCmdDlg_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShowSimulationAndPlaybackDeckCmdDlg_KeyDown);
            this.panelSimulation.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackSpeed)).EndInit();
            this.panelPlayback.ResumeLayout(false);
            this.panelPlayback.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdShowTranscript;
        private System.Windows.Forms.CheckBox chkSimulation;
        private System.Windows.Forms.TextBox txtFrameInterval;
        private System.Windows.Forms.Button cmdStopSimulation;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelSimulation;
        private System.Windows.Forms.Button cmdSimulate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtErrorTolerance;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSimulationStartTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSimulationEndTime;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.RichTextBox richTextTranscript;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkPlayback;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar trackBarPlaybackSpeed;
        private System.Windows.Forms.Button cmdLoop;
        private System.Windows.Forms.Button cmdPlaybackSettings;
        private System.Windows.Forms.Button cmdRecord;
        private System.Windows.Forms.Button cmdPlayB;
        private System.Windows.Forms.Button cmdPlay;
        private System.Windows.Forms.Button cmdStepF;
        private System.Windows.Forms.Panel panelPlayback;
        private System.Windows.Forms.Button cmdStepB;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Button cmdPlayBB;
        private System.Windows.Forms.Button cmdPlayFF;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button cmdPreviousInputState;
        private System.Windows.Forms.Button cmdNextInputState;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
