/*
 * Registers and checks a per-machine licence for the running application through a WinForms
 * dialog, storing a trial start date, a user code and a licence code as values under a subkey of
 * HKEY_CURRENT_USER whose path the constructor receives. A licence code is built from the volume
 * serial of the drive holding the current directory followed by the user code, with each character
 * mapped through a fixed substitution table, so validity is checked by recomputing the code and
 * comparing strings. Get_LicenceType combines the registry values into a state number that the
 * Load handler and the register button use to lock fields or accept a new licence. The first read
 * of the start date writes today's date if none is stored, so the trial clock starts the first
 * time any caller asks for it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Management;

namespace Partners.Licence
{
    /// <summary>
    /// LicenceResistter の概要の説明です。
    /// </summary>
    public class LicenceResister : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox Obj_ResistDate;
        private System.Windows.Forms.TextBox Obj_SerialCode;
        private System.Windows.Forms.TextBox Obj_UserCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox Obj_LicenceCode;
        private System.Windows.Forms.Button Obj_ResistLicence;
        private System.Windows.Forms.Button Obj_Cancel;
        private System.Windows.Forms.Button Obj_GetLicence;
        private System.Windows.Forms.Button Obj_Remove;
        private System.Windows.Forms.Button Obj_View;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// Application identifier from the constructor; in this class it is only placed in the
        /// subject of the licence request mail.
        /// </summary>
        private String Gbl_AppNumber;
        private String Gbl_ResistPath;   //レジストリパス


        //Licence表示文字に変換する
        private string Get_OutputChar(string Val_InputString)
        {
            // Case is folded first, so upper and lower case letters give the same output and user
            // codes differing only in case produce the same licence code; only the first character
            // of the argument is read.
            Val_InputString = Val_InputString.ToLower();
            int Local_Code = Val_InputString[0];
            // Stays 0 when the character code has no branch below, so an unmapped character
            // becomes the single character U+0000 in the result.
            int Local_Result = 0;
            if (Local_Code == 33) {
                Local_Result = 98;
            } else if (Local_Code == 35) {
                Local_Result = 109;
            } else if (Local_Code == 36) {
                Local_Result = 117;
            } else if (Local_Code == 37) {
                Local_Result = 113;
            } else if (Local_Code == 38) {
                Local_Result = 117;
            } else if (Local_Code == 39) {
                Local_Result = 114;
            } else if (Local_Code == 42) {
                Local_Result = 116;
            } else if (Local_Code == 43) {
                Local_Result = 115;
            } else if (Local_Code == 45) {
                Local_Result = 56;
            } else if (Local_Code == 46) {
                Local_Result = 97;
            } else if (Local_Code == 47) {
                Local_Result = 103;
            } else if (Local_Code == 48) {
                Local_Result = 105;
            } else if (Local_Code == 49) {
                Local_Result = 48;
            } else if (Local_Code == 50) {
                Local_Result = 110;
            } else if (Local_Code == 51) {
                Local_Result = 100;
            } else if (Local_Code == 52) {
                Local_Result = 112;
            } else if (Local_Code == 53) {
                Local_Result = 48;
            } else if (Local_Code == 54) {
                Local_Result = 120;
            } else if (Local_Code == 55) {
                Local_Result = 120;
            } else if (Local_Code == 56) {
                Local_Result = 121;
            } else if (Local_Code == 57) {
                Local_Result = 103;
            } else if (Local_Code == 61) {
                Local_Result = 119;
            } else if (Local_Code == 63) {
                Local_Result = 104;
            } else if (Local_Code == 64) {
                Local_Result = 101;
            } else if (Local_Code == 94) {
                Local_Result = 119;
            } else if (Local_Code == 95) {
                Local_Result = 115;
            } else if (Local_Code == 96) {
                Local_Result = 102;
            } else if (Local_Code == 97) {
                Local_Result = 114;
            } else if (Local_Code == 98) {
                Local_Result = 122;
            } else if (Local_Code == 99) {
                Local_Result = 50;
            } else if (Local_Code == 100) {
                Local_Result = 101;
            } else if (Local_Code == 101) {
                Local_Result = 122;
            } else if (Local_Code == 102) {
                Local_Result = 54;
            } else if (Local_Code == 103) {
                Local_Result = 118;
            } else if (Local_Code == 104) {
                Local_Result = 99;
            } else if (Local_Code == 105) {
                Local_Result = 113;
            } else if (Local_Code == 106) {
                Local_Result = 112;
            } else if (Local_Code == 107) {
                Local_Result = 111;
            } else if (Local_Code == 108) {
                Local_Result = 51;
            } else if (Local_Code == 109) {
                Local_Result = 51;
            } else if (Local_Code == 110) {
                Local_Result = 49;
            } else if (Local_Code == 111) {
                Local_Result = 106;
            } else if (Local_Code == 112) {
                Local_Result = 53;
            } else if (Local_Code == 113) {
                Local_Result = 57;
            } else if (Local_Code == 114) {
                Local_Result = 100;
            } else if (Local_Code == 115) {
                Local_Result = 104;
            } else if (Local_Code == 116) {
                Local_Result = 116;
            } else if (Local_Code == 117) {
                Local_Result = 121;
            } else if (Local_Code == 118) {
                Local_Result = 108;
            } else if (Local_Code == 119) {
                Local_Result = 55;
            } else if (Local_Code == 120) {
                Local_Result = 49;
            } else if (Local_Code == 121) {
                Local_Result = 118;
            } else if (Local_Code == 122) {
                Local_Result = 52;
            } else if (Local_Code == 123) {
                Local_Result = 50;
            } else if (Local_Code == 124) {
                Local_Result = 102;
            } else if (Local_Code == 125) {
                Local_Result = 107;
            } else if (Local_Code == 126) {
                Local_Result = 105;
            } 

            // The cast always yields one character, which keeps a licence code exactly as long as
            // its trimmed source.
            char Local_Result_Char = (char)Local_Result;
            return Local_Result_Char.ToString();
        }
        //ライセンスの種類を取得する
        public int Get_LicenceType()
        {
            // On a machine with no stored start date this call writes today's date, so the trial
            // period begins here if nothing else has read the date yet.
            DateTime Local_ResistDate = Get_ResisterdResistDate();
            string Local_Serial = Get_SerialString();
            string Local_User = Get_ResisterdUserCode();
            string Local_Licence = Get_ResisterdLicenceCode();
            int Local_LicenceType = 0;

            // Either value being non-empty counts as registered; both empty, as after the reset
            // button stores empty strings, falls through to the trial check.
            if ((Local_User != "") || (Local_Licence != "")) {   //ライセンス情報が登録済みの場合に以下の動作を実施
                // Validity is decided only by recomputing the code from the current volume serial
                // and the stored user code, so running from a folder on another volume changes the
                // serial and a stored licence stops matching, giving 5.
                if (Local_Licence == Get_LicenceString(Local_Serial, Local_User)) { //ユーザ情報が正当か＝正規ライセンス認証済み
                    Local_LicenceType = 0;   //ライセンス認証済みで動作
                } else {
                    Local_LicenceType = 5;   //ライセンス未認証で動作
                }
            } else {    //ライセンス情報が登録済みでない。 
                // AddMonths clamps to the last day of the month: a start of 2020-01-31 gives
                // 2020-02-29 00:00, and once the clock passes that instant the state becomes 1.
                if (Get_ResisterdResistDate().AddMonths(1) >= DateTime.Now) {
                    Local_LicenceType = 2;   //体験版で動作
                } else {
                    Local_LicenceType = 1;   //動作不可
                }
            }

            return Local_LicenceType;
        }

        //登録済レジストリから利用開始日を取得し利用開始日をローカライズする
        public DateTime Get_ResisterdResistDate()
        {
            DateTime Local_Date;

            Microsoft.Win32.RegistryKey Local_RegistryKey;

            // Opened read-only, so a missing key yields null instead of being created; creation is
            // left to Ret_ResistDate.
            Local_RegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Gbl_ResistPath, false);    //指定したキー名のサブキーを開く  false:読み取り専用

            if (Local_RegistryKey == null) {
                // After today is written the method calls itself once more, which now finds the
                // key and decodes the stored value, so a first run reports today's date.
                Ret_ResistDate(DateTime.Now);    //利用開始日レジストリを初期化
                Local_Date = Get_ResisterdResistDate();     //処理を再実行する
            } else {

                // The value is expected as a multi-string of three encoded numbers; a value of
                // another registry type would make this cast throw.
                String[] Local_ResistDate = (string[])Local_RegistryKey.GetValue("ResistDate");

                if (Object.Equals(Local_ResistDate, null)) {
                    Ret_ResistDate(DateTime.Now);    //利用開始日レジストリを初期化
                    Local_Date = Get_ResisterdResistDate();     //処理を再実行する
                } else {

                    // Decoding reverses Ret_ResistDate: stored 100, 12, 42 give 100/4+1995 = 2020,
                    // (12+12)/8 = 3 and (42+3)/3 = 15, that is 15 March 2020; integer division
                    // rounds down any value Ret_ResistDate did not write.
                    int Local_Year = int.Parse(Local_ResistDate[0]) / 4 + 1995;
                    int Local_Month = (int.Parse(Local_ResistDate[1]) + 12) / 8;
                    int Local_Day = (int.Parse(Local_ResistDate[2]) + 3) / 3;

                    Local_RegistryKey.Close();

                    Local_Date = DateTime.Parse(Local_Year + "/" + Local_Month + "/" + Local_Day);
                }

            }

            return Local_Date;
        }

        //登録済のレジストリからユーザコードを取得
        public string Get_ResisterdUserCode()
        {
            Microsoft.Win32.RegistryKey Local_RegistryKey;
            String Local_UserCode;
            Local_RegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Gbl_ResistPath, false);    //指定したキー名のサブキーを開く  false:読み取り専用

            if (Local_RegistryKey == null) {    //ユーザコード情報が見つからない場合は空文字とする
                Local_UserCode = "";
            } else {
                Local_UserCode = (String)Local_RegistryKey.GetValue("UserCode");     //サブキー配下のキーの値を取得
                Local_RegistryKey.Close();
            }

            // GetValue returns null when the value name is absent, so null is turned into an empty
            // string here; callers compare against "" and never test for null.
            if ((string.IsNullOrEmpty(Local_UserCode))) {
                Local_UserCode = "";
            }

            return Local_UserCode;
        }

        //登録済のレジストリからライセンスコードを取得
        public string Get_ResisterdLicenceCode()
        {
            Microsoft.Win32.RegistryKey Local_RegistryKey;
            String Local_LicenceCode;

            Local_RegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Gbl_ResistPath, false);    //指定したキー名のサブキーを開く  false:読み取り専用

            if (Local_RegistryKey == null) {    //ライセンスコード情報が見つからない場合は空文字とする
                Local_LicenceCode = "";
            } else {
                Local_LicenceCode = (String)Local_RegistryKey.GetValue("LicenceCode");     //サブキー配下のキーの値を取得
                Local_RegistryKey.Close();
            }

            // Same normalisation as the user code: a missing or empty value becomes "".
            if ((string.IsNullOrEmpty(Local_LicenceCode))) {
                Local_LicenceCode = "";
            }

            return Local_LicenceCode;
        }

        //利用開始日をレジストリに登録する
        public void Ret_ResistDate(DateTime Val_Date)
        {
            Microsoft.Win32.RegistryKey Local_RegistryKey;
            string[] Local_ResistDate;

            // CreateSubKey opens the key writable and creates it if absent, so this works both on
            // first run and when overwriting an existing date.
            Local_RegistryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Gbl_ResistPath);   //指定したキー名のサブキーを作成

            // Encoding: 15 March 2020 gives (2020-1995)*4 = 100, 3*8-12 = 12 and 15*3-3 = 42,
            // stored as "100", "12", "42"; Get_ResisterdResistDate reverses each step.
            int Local_Year = (Val_Date.Year - 1995) * 4;
            int Local_Month = Val_Date.Month * 8 - 12;
            int Local_Day = Val_Date.Day * 3 - 3;

            Local_ResistDate = new String[] { Local_Year.ToString(), Local_Month.ToString(), Local_Day.ToString() };

            // Passing a string array makes SetValue store a multi-string value, the type the
            // reader casts back to.
            Local_RegistryKey.SetValue("ResistDate", Local_ResistDate);  //サブキーにキーの値を登録
            Local_RegistryKey.Close();
        }

        //ユーザ情報をレジストリに登録する
        public void Ret_ResistLicence(string Val_Serial, string Val_User, string Val_Licence)
        {
            // The licence is recomputed from the given serial and user, and nothing is written
            // unless it matches exactly; with all three arguments empty the computed code is also
            // empty, so the call stores empty user and licence codes, which the reset button
            // relies on.
            string Local_Licence = Get_LicenceString(Val_Serial, Val_User);
            
            // A mismatch falls to the empty else and returns without writing or reporting
            // anything; callers that want a message compare the codes themselves first.
            if (Local_Licence == Val_Licence) {
                Microsoft.Win32.RegistryKey Local_RegistryKey;

                Local_RegistryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Gbl_ResistPath);   //指定したキー名のサブキーを作成
                Local_RegistryKey.SetValue("UserCode", Val_User);  //サブキーにキーの値を登録
                Local_RegistryKey.SetValue("LicenceCode", Val_Licence);  //サブキーにキーの値を登録
                Local_RegistryKey.Close();

            } else {
            }
        }

        //シリアルコードを取得する（カレントフォルダのドライブのボリュームシリアル）
        public string Get_SerialString()
        {
            string Local_Serial = Get_VolumeSerialNumber();
            return Local_Serial;
        }

        //VolumeSerial番号取得
        private string Get_VolumeSerialNumber()
        {
            // The drive letter is everything before the first backslash of the current directory:
            // "C:\Work\App" gives "C:". The serial therefore follows the working directory, not
            // the executable's location.
            string Local_Path = System.IO.Directory.GetCurrentDirectory();
            string Local_DriveLetter = "";
            for (int i = 0; i < Local_Path.IndexOf("\\", 0); i++) {
                Local_DriveLetter = Local_DriveLetter + Local_Path[i];
            }

            // WMI lookup of the logical disk by its device ID; VolumeSerialNumber comes back as a
            // hexadecimal string, and that string is the first part of every licence code.
            ManagementObject Local_VolumeSerial = new ManagementObject("Win32_LogicalDisk=\"" + Local_DriveLetter + "\"");
            string Local_SerialNumber = (string)Local_VolumeSerial.Properties["VolumeSerialNumber"].Value;
            return Local_SerialNumber;
        }

        //認証キー生成
        public string Get_LicenceString(string Val_Serial, string Val_User)
        {
            // Both parts are trimmed before joining, so surrounding spaces typed into the user box
            // do not change the code; the serial always comes first.
            Val_Serial = Val_Serial.Trim();
            Val_User = Val_User.Trim();

            string Local_SourceCode = Val_Serial + Val_User;
            string Local_OutputCode="";

            for (int Local_i = 0; Local_i <= (Local_SourceCode.Length - 1); Local_i++) {
                // Each character is mapped on its own, so the code depends only on the characters
                // and their order, with case ignored.
                Local_OutputCode = Local_OutputCode + Get_OutputChar(Local_SourceCode[Local_i].ToString());
            }
            return Local_OutputCode;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceResister));
            this.Obj_ResistDate = new System.Windows.Forms.TextBox();
            this.Obj_SerialCode = new System.Windows.Forms.TextBox();
            this.Obj_UserCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Obj_LicenceCode = new System.Windows.Forms.TextBox();
            this.Obj_ResistLicence = new System.Windows.Forms.Button();
            this.Obj_Cancel = new System.Windows.Forms.Button();
            this.Obj_GetLicence = new System.Windows.Forms.Button();
            this.Obj_Remove = new System.Windows.Forms.Button();
            this.Obj_View = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Obj_ResistDate
            //
            this.Obj_ResistDate.Location = new System.Drawing.Point(105, 9);
            this.Obj_ResistDate.Name = "Obj_ResistDate";
            this.Obj_ResistDate.Size = new System.Drawing.Size(211, 20);
            this.Obj_ResistDate.TabIndex = 0;
            // 
            // Obj_SerialCode
            // 
            this.Obj_SerialCode.Location = new System.Drawing.Point(105, 35);
            this.Obj_SerialCode.Name = "Obj_SerialCode";
            this.Obj_SerialCode.Size = new System.Drawing.Size(211, 20);
            this.Obj_SerialCode.TabIndex = 1;
            // 
            // Obj_UserCode
            // 
            this.Obj_UserCode.Location = new System.Drawing.Point(105, 61);
            this.Obj_UserCode.Name = "Obj_UserCode";
            this.Obj_UserCode.Size = new System.Drawing.Size(312, 20);
            this.Obj_UserCode.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "利用開始日";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "シリアルコード";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "ユーザコード";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "ライセンスコード";
            // 
            // Obj_LicenceCode
            // 
            this.Obj_LicenceCode.Location = new System.Drawing.Point(105, 87);
            this.Obj_LicenceCode.Name = "Obj_LicenceCode";
            this.Obj_LicenceCode.Size = new System.Drawing.Size(312, 20);
            this.Obj_LicenceCode.TabIndex = 10;
            // 
            // Obj_ResistLicence
            // 
            this.Obj_ResistLicence.Location = new System.Drawing.Point(220, 119);
            this.Obj_ResistLicence.Name = "Obj_ResistLicence";
            this.Obj_ResistLicence.Size = new System.Drawing.Size(96, 26);
            this.Obj_ResistLicence.TabIndex = 17;
            this.Obj_ResistLicence.Text = "ライセンス登録";
            this.Obj_ResistLicence.UseVisualStyleBackColor = true;
            this.Obj_ResistLicence.Click += new System.EventHandler(this.Obj_Resist_Click);
            // 
            // Obj_Cancel
            // 
            this.Obj_Cancel.Location = new System.Drawing.Point(321, 119);
            this.Obj_Cancel.Name = "Obj_Cancel";
            this.Obj_Cancel.Size = new System.Drawing.Size(96, 26);
            this.Obj_Cancel.TabIndex = 18;
            this.Obj_Cancel.Text = "キャンセル";
            this.Obj_Cancel.UseVisualStyleBackColor = true;
            this.Obj_Cancel.Click += new System.EventHandler(this.Obj_Cancel_Click);
            // 
            // Obj_GetLicence
            // 
            this.Obj_GetLicence.Location = new System.Drawing.Point(322, 9);
            this.Obj_GetLicence.Name = "Obj_GetLicence";
            this.Obj_GetLicence.Size = new System.Drawing.Size(96, 26);
            this.Obj_GetLicence.TabIndex = 19;
            this.Obj_GetLicence.Text = "ライセンス取得";
            this.Obj_GetLicence.UseVisualStyleBackColor = true;
            this.Obj_GetLicence.Click += new System.EventHandler(this.Obj_GetLicence_Click);
            // 
            // Obj_Remove
            // 
            this.Obj_Remove.Location = new System.Drawing.Point(15, 119);
            this.Obj_Remove.Name = "Obj_Remove";
            this.Obj_Remove.Size = new System.Drawing.Size(96, 26);
            this.Obj_Remove.TabIndex = 21;
            this.Obj_Remove.Text = "レジストリ初期化";
            this.Obj_Remove.UseVisualStyleBackColor = true;
            this.Obj_Remove.Click += new System.EventHandler(this.Obj_Remove_Click);
            //
            // Obj_View
            //
            this.Obj_View.Location = new System.Drawing.Point(117, 119);
            this.Obj_View.Name = "Obj_View";
            this.Obj_View.Size = new System.Drawing.Size(96, 26);
            this.Obj_View.TabIndex = 20;
            this.Obj_View.Text = "ライセンス生成";
            this.Obj_View.UseVisualStyleBackColor = true;
            this.Obj_View.Click += new System.EventHandler(this.Obj_View_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "(C) サンプルソフト";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(154, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "http://www.vendor.example/";
            // 
            // LicenceResister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 157);
            this.Controls.Add(this.Obj_View);
            this.Controls.Add(this.Obj_Remove);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Obj_GetLicence);
            this.Controls.Add(this.Obj_Cancel);
            this.Controls.Add(this.Obj_ResistLicence);
            this.Controls.Add(this.Obj_LicenceCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Obj_UserCode);
            this.Controls.Add(this.Obj_SerialCode);
            this.Controls.Add(this.Obj_ResistDate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LicenceResister";
            this.Text = "Application";
            this.Load += new System.EventHandler(this.LicenceForm_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LicenceResister_MouseDoubleClick);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public LicenceResister(String Val_AppNumber, String Val_ResistPath)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // The path is the HKEY_CURRENT_USER subkey used by every registry read and write in
            // this class, so it must be set before any of them run; the constructor is the only
            // place it is assigned.
            Gbl_AppNumber = Val_AppNumber;
            Gbl_ResistPath = Val_ResistPath;
            // Replaces the designer title with the product name and version taken from the
            // assembly.
            this.Text = Application.ProductName + " Version " + Application.ProductVersion;
        }

        private void LicenceForm_Load(object sender, EventArgs e)
        {
            // Fixed border and no maximise button keep the designer layout size; the generate and
            // reset buttons start hidden and only the double-click handler shows them.
            this.MaximizeBox = false;   //最大化ボタン非表示
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            Obj_View.Visible = false;
            Obj_Remove.Visible = false;

            // Computed before the fields are filled; on a first run this call also writes today's
            // start date, which the next line then displays.
            int Local_LicenceType = Get_LicenceType();  //ライセンスタイプを取得
            Obj_ResistDate.Text = Get_ResisterdResistDate().ToString("yyyy/MM/dd"); //利用開始日を取得して表示する
            Obj_SerialCode.Text = Get_SerialString();   //シリアルコードを取得して表示する
            Obj_UserCode.Text = Get_ResisterdUserCode();    //ユーザーコードを取得して表示する
            Obj_LicenceCode.Text = Get_ResisterdLicenceCode();  //ライセンスコードを取得して表示する

            // Licensed: every field read-only and the request-mail button disabled; in each other
            // state handled here the start date and serial stay read-only while the user and
            // licence codes are editable.
            if (Local_LicenceType == 0) {   //ライセンス認証済み
                Obj_ResistDate.ReadOnly = true;
                Obj_SerialCode.ReadOnly = true;
                Obj_UserCode.ReadOnly = true;
                Obj_LicenceCode.ReadOnly = true;
                Obj_GetLicence.Enabled = false;
            } else if (Local_LicenceType == 1) {    //ライセンス未認証
                Obj_ResistDate.ReadOnly = true;
                Obj_SerialCode.ReadOnly = true;
                Obj_UserCode.ReadOnly = false;
                Obj_LicenceCode.ReadOnly = false;
            } else if (Local_LicenceType == 2) {    //体験版期間中
                Obj_ResistDate.ReadOnly = true;
                Obj_SerialCode.ReadOnly = true;
                Obj_UserCode.ReadOnly = false;
                Obj_LicenceCode.ReadOnly = false;
            } else if (Local_LicenceType == 4) {    //ユーザー期限前
                Obj_ResistDate.ReadOnly = true;
                Obj_SerialCode.ReadOnly = true;
                Obj_UserCode.ReadOnly = false;
                Obj_LicenceCode.ReadOnly = false;
            } else if (Local_LicenceType == 5) {    //新規ユーザー
                Obj_ResistDate.ReadOnly = true;
                Obj_SerialCode.ReadOnly = true;
                Obj_UserCode.ReadOnly = false;
                Obj_LicenceCode.ReadOnly = false;
            }
        }

        private void Obj_Resist_Click(object sender, EventArgs e)
        {
            // State is read from the registry again instead of reusing the Load result, so a
            // licence registered since the form opened is seen.
            int Local_LicenceType = Get_LicenceType();
            string Local_Message;

            if (Local_LicenceType == 0) {
                Local_Message = "このプログラムは既にライセンス認証済みです。";
                MessageBox.Show(Local_Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            } else {
                // The serial comes from the volume again, not from the serial text box, so editing
                // that box cannot change what is registered here.
                string Local_RegistLicence = Get_LicenceString(Get_SerialString().ToString(), Obj_UserCode.Text.ToString());
                if (Local_RegistLicence == Obj_LicenceCode.Text.ToString()) {
                    // Ret_ResistLicence repeats the same comparison before writing, so both checks
                    // pass with the same inputs; the form closes on success but stays open on a
                    // mismatch so the user can correct the entries.
                    Ret_ResistLicence(Get_SerialString().ToString(), Obj_UserCode.Text.ToString(), Obj_LicenceCode.Text.ToString());
                    Local_Message = "ユーザコードとランセンスコードを認証しました。";
                    MessageBox.Show(Local_Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                } else {
                    Local_Message = "ユーザコードまたはランセンスコードが間違っています。";
                    MessageBox.Show(Local_Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void LicenceResister_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Makes all four fields editable and shows the generate and reset buttons only when
            // the volume serial equals one of two fixed values and the user box holds one fixed
            // value; otherwise a double-click does nothing.
            if (Get_SerialString().ToString() == "5CDF18A6" || Get_SerialString().ToString() == "AAEFC3C4") {    //作成者PCである場合は…
                if (Obj_UserCode.Text == "developer@vendor.example") {
                    Obj_ResistDate.ReadOnly = false;
                    Obj_SerialCode.ReadOnly = false;
                    Obj_UserCode.ReadOnly = false;
                    Obj_LicenceCode.ReadOnly = false;
                    Obj_View.Visible = true;
                    Obj_Remove.Visible = true;
                }
            }
        }
        private void Obj_View_Click(object sender, EventArgs e)
        {
            // Unlike registration, this uses the serial text box, so once unlocked a code can be
            // produced for any serial typed in.
            Obj_LicenceCode.Text = Get_LicenceString(Obj_SerialCode.Text.ToString(), Obj_UserCode.Text.ToString());
        }

        private void Obj_Remove_Click(object sender, EventArgs e)
        {
            // Empty arguments match the empty computed code, so empty user and licence values are
            // written and Get_LicenceType falls back to the trial check; the start date is then
            // rewritten from the date box, and DateTime.Parse throws if that text is not a date.
            Ret_ResistLicence("", "", "");
            Ret_ResistDate(DateTime.Parse(Obj_ResistDate.Text));
        }

        private void Obj_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a mailto URL whose subject holds the application identifier, product name,
        /// version and serial, and whose body quotes the serial, then hands it to the shell's
        /// default mail handler.
        /// </summary>
        private void Obj_GetLicence_Click(object sender, EventArgs e)
        {

            //メールアドレスの設定
            string Local_Mailto = "staff@vendor.example";

            //件名の設定
            String Local_Subject = "【ライセンス発行依頼】" + Gbl_AppNumber + "：" + Application.ProductName +" Version " + Application.ProductVersion + " (シリアルコード：" + Obj_SerialCode.Text + ")";

            //本文の設定
            String Local_Body = "あなたのシリアルコードは「" + Obj_SerialCode.Text + "」です。" + Environment.NewLine + "ご氏名、連絡先、入金済/入金未済をご記入の上ご連絡下さい。";

            //文字列を連結してURLを作る
            string url = "mailto:" + Local_Mailto + "?&subject=" + Local_Subject + "&body=" + Local_Body;

            // If starting the handler throws, for example with no mail handler registered, the
            // exception message is shown and the form stays open.
            try {
                //メーラーを起動
                System.Diagnostics.Process.Start(url);

            } catch (Exception E) {
                //メッセージボックス
                MessageBox.Show(E.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

    }
}
