namespace INMotion2010Project
{
    partial class PlaybackDeckCmdDlg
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
            this.cmdStepF = new System.Windows.Forms.Button();
            this.cmdPlay = new System.Windows.Forms.Button();
            this.cmdStepB = new System.Windows.Forms.Button();
            this.cmdPlayB = new System.Windows.Forms.Button();
            this.cmdPlayBB = new System.Windows.Forms.Button();
            this.cmdPlayFF = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cmdStop = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmdRecord = new System.Windows.Forms.Button();
            this.cmdPlaybackSettings = new System.Windows.Forms.Button();
            this.cmdLoop = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.trackBarPlaybackSpeed = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lblTime = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackSpeed)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdStepF
            // 
            this.cmdStepF.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdStepF.Enabled = false;
            this.cmdStepF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStepF.Location = new System.Drawing.Point(106, 75);
            this.cmdStepF.Name = "cmdStepF";
            this.cmdStepF.Size = new System.Drawing.Size(26, 26);
            this.cmdStepF.TabIndex = 2;
            this.cmdStepF.UseVisualStyleBackColor = true;
            this.cmdStepF.Click += new System.EventHandler(this.cmdStepF_Click);
            // 
            // cmdPlay
            // 
            this.cmdPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdPlay.Enabled = false;
            this.cmdPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlay.Location = new System.Drawing.Point(138, 75);
            this.cmdPlay.Name = "cmdPlay";
            this.cmdPlay.Size = new System.Drawing.Size(26, 26);
            this.cmdPlay.TabIndex = 3;
            this.cmdPlay.UseVisualStyleBackColor = true;
            this.cmdPlay.Click += new System.EventHandler(this.cmdPlay_Click);
            // 
            // cmdStepB
            // 
            this.cmdStepB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdStepB.Enabled = false;
            this.cmdStepB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStepB.Location = new System.Drawing.Point(41, 75);
            this.cmdStepB.Name = "cmdStepB";
            this.cmdStepB.Size = new System.Drawing.Size(26, 26);
            this.cmdStepB.TabIndex = 4;
            this.cmdStepB.UseVisualStyleBackColor = true;
            this.cmdStepB.Click += new System.EventHandler(this.cmdStepB_Click);
            // 
            // cmdPlayB
            // 
            this.cmdPlayB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdPlayB.Enabled = false;
            this.cmdPlayB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayB.Location = new System.Drawing.Point(9, 75);
            this.cmdPlayB.Name = "cmdPlayB";
            this.cmdPlayB.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayB.TabIndex = 5;
            this.cmdPlayB.UseVisualStyleBackColor = true;
            this.cmdPlayB.Click += new System.EventHandler(this.cmdPlayB_Click);
            // 
            // cmdPlayBB
            // 
            this.cmdPlayBB.Enabled = false;
            this.cmdPlayBB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayBB.Location = new System.Drawing.Point(9, 107);
            this.cmdPlayBB.Name = "cmdPlayBB";
            this.cmdPlayBB.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayBB.TabIndex = 6;
            this.cmdPlayBB.UseVisualStyleBackColor = true;
            this.cmdPlayBB.Click += new System.EventHandler(this.cmdPlayBB_Click);
            // 
            // cmdPlayFF
            // 
            this.cmdPlayFF.Enabled = false;
            this.cmdPlayFF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlayFF.Location = new System.Drawing.Point(138, 107);
            this.cmdPlayFF.Name = "cmdPlayFF";
            this.cmdPlayFF.Size = new System.Drawing.Size(26, 26);
            this.cmdPlayFF.TabIndex = 7;
            this.cmdPlayFF.UseVisualStyleBackColor = true;
            this.cmdPlayFF.Click += new System.EventHandler(this.cmdPlayFF_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cmdStop
            // 
            this.cmdStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStop.Location = new System.Drawing.Point(74, 75);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(26, 26);
            this.cmdStop.TabIndex = 8;
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
            this.trackBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.trackBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.trackBar1.LargeChange = 10;
            this.trackBar1.Location = new System.Drawing.Point(0, 0);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(174, 50);
            this.trackBar1.TabIndex = 9;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStatus.Location = new System.Drawing.Point(5, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdRecord
            // 
            this.cmdRecord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRecord.Location = new System.Drawing.Point(41, 107);
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(26, 26);
            this.cmdRecord.TabIndex = 11;
            this.cmdRecord.UseVisualStyleBackColor = true;
            this.cmdRecord.Click += new System.EventHandler(this.cmdRecord_Click);
            // 
            // cmdPlaybackSettings
            // 
            this.cmdPlaybackSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdPlaybackSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPlaybackSettings.Location = new System.Drawing.Point(74, 107);
            this.cmdPlaybackSettings.Name = "cmdPlaybackSettings";
            this.cmdPlaybackSettings.Size = new System.Drawing.Size(26, 26);
            this.cmdPlaybackSettings.TabIndex = 12;
            this.cmdPlaybackSettings.UseVisualStyleBackColor = true;
            this.cmdPlaybackSettings.Click += new System.EventHandler(this.cmdPlaybackSettings_Click);
            // 
            // cmdLoop
            // 
            this.cmdLoop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdLoop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdLoop.Location = new System.Drawing.Point(106, 107);
            this.cmdLoop.Name = "cmdLoop";
            this.cmdLoop.Size = new System.Drawing.Size(26, 26);
            this.cmdLoop.TabIndex = 13;
            this.cmdLoop.UseVisualStyleBackColor = true;
            this.cmdLoop.Click += new System.EventHandler(this.cmdLoop_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.trackBarPlaybackSpeed);
            this.groupBox1.Location = new System.Drawing.Point(10, 159);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 73);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Playback Speed";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(119, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Fast";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Slow";
            // 
            // trackBarPlaybackSpeed
            // 
            this.trackBarPlaybackSpeed.LargeChange = 1;
            this.trackBarPlaybackSpeed.Location = new System.Drawing.Point(7, 15);
            this.trackBarPlaybackSpeed.Maximum = 4;
            this.trackBarPlaybackSpeed.Name = "trackBarPlaybackSpeed";
            this.trackBarPlaybackSpeed.Size = new System.Drawing.Size(139, 50);
            this.trackBarPlaybackSpeed.TabIndex = 0;
            this.trackBarPlaybackSpeed.Scroll += new System.EventHandler(this.trackBarPlaybackSpeed_Scroll);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 235);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(165, 26);
            this.label3.TabIndex = 3;
            this.label3.Text = "Higher Speed may disable \r\nbutton clicks. Use Ctrl + q to Stop\r\n";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTime.Location = new System.Drawing.Point(5, 15);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 13);
            this.lblTime.TabIndex = 15;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblStatus);
            this.groupBox2.Location = new System.Drawing.Point(9, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(75, 35);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Frame";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblTime);
            this.groupBox3.Location = new System.Drawing.Point(89, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(75, 35);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Time";
            // 
            // PlaybackDeckCmdDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(174, 274);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdLoop);
            this.Controls.Add(this.cmdPlaybackSettings);
            this.Controls.Add(this.cmdRecord);
            this.Controls.Add(this.cmdStop);
            this.Controls.Add(this.cmdPlayFF);
            this.Controls.Add(this.cmdPlayBB);
            this.Controls.Add(this.cmdPlayB);
            this.Controls.Add(this.cmdStepB);
            this.Controls.Add(this.cmdPlay);
            this.Controls.Add(this.cmdStepF);
            this.Controls.Add(this.trackBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "PlaybackDeckCmdDlg";
            this.Text = " IN-Motion";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlaybackDeckCmdDlg_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PlaybackDeckCmdDlg_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackSpeed)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdStepF;
        private System.Windows.Forms.Button cmdPlay;
        private System.Windows.Forms.Button cmdStepB;
        private System.Windows.Forms.Button cmdPlayB;
        private System.Windows.Forms.Button cmdPlayBB;
        private System.Windows.Forms.Button cmdPlayFF;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button cmdRecord;
        private System.Windows.Forms.Button cmdPlaybackSettings;
        private System.Windows.Forms.Button cmdLoop;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TrackBar trackBarPlaybackSpeed;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
