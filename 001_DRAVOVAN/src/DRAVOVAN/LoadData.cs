/*
 * This is the startup form of a WinForms client. On Load it reads the client version and local
 * date through a DataQuery query and runs CheckUpdate. It then checks whichever local license file
 * exists (machine code, version and limit date against the current machine, a remote date and the
 * server time), and it enables or disables the enter picture box from the result. Clicking enter
 * opens frm110 or frmHao, depending on which files exist and on the update settings. Static fields
 * pass the user name, password, server time and screen size to other code. Load must fill
 * clientVersion and sysdate before CheckUpdate and CheckServerDate run, because both compare
 * against them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bootstrap;
using Native;
using Networking;


namespace DRAVOVAN
{
    public class LoadData : Form
    {
        /// <summary>
        /// Calls Initializer.EnsureInitialized first, then resets the shared fields. The strings
        /// start as empty rather than null so that later Length checks do not throw.
        /// </summary>
        static LoadData()
        {
            Initializer.EnsureInitialized();

            isUpdate = false;
            g_username = "";
            g_password = "";
            g_sysdate = "";
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panelMain;
        private PictureBox pictureBoxEnter;
        private PictureBox pictureBoxBackground;
        private Label labelVersion;
        private Label labelUser;
        /// <summary>
        /// Set only in LoadData_Load, and only when the enter picture box is still enabled after
        /// the license checks.
        /// </summary>
        public static int screen_width;
        public static int screen_height;

        /// <summary>
        /// Written by CheckUpdate and read by pictureBoxEnter_Click to choose between running an
        /// update and opening the main form.
        /// </summary>
        public static bool isUpdate;
        /// <summary>
        /// g_username and g_password are filled in Load from ReadConfig with the unmasked values,
        /// before the password is masked for labelUser.
        /// </summary>
        public static string g_username;
        public static string g_password;
        /// <summary>
        /// Set only in the second license branch of Load, from GetServerTime. It stays empty when
        /// that branch does not run.
        /// </summary>
        public static string g_sysdate;

        //客户端版本和本地日期
        private string clientVersion;
        /// <summary>
        /// Both values come from the first row of the query in LoadData_Load and are compared as
        /// strings, not as parsed versions or dates.
        /// </summary>
        private string sysdate;

        public LoadData()
        {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the window at one size by giving it equal minimum and maximum sizes, and sets a
        /// 640x400 panel holding the labels and picture boxes. It also wires Load, Shown, the
        /// panel's MouseEnter and the enter button's hover and click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            if (ProcessMemory.TryDecryptSegment(76)) return;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadData));
            this.panelMain = new System.Windows.Forms.Panel();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.pictureBoxEnter = new System.Windows.Forms.PictureBox();
            this.pictureBoxBackground = new System.Windows.Forms.PictureBox();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.labelUser);
            this.panelMain.Controls.Add(this.labelVersion);
            this.panelMain.Controls.Add(this.pictureBoxEnter);
            this.panelMain.Controls.Add(this.pictureBoxBackground);
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panel_0";
            this.panelMain.Size = new System.Drawing.Size(640, 400);
            this.panelMain.TabIndex = 14;
            panelMain.MouseEnter += new EventHandler(panelMain_MouseEnter);
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.BackColor = System.Drawing.Color.Transparent;
            this.labelUser.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUser.Location = new System.Drawing.Point(218, 40);
            this.labelUser.Name = "label_1";
            this.labelUser.Size = new System.Drawing.Size(0, 14);
            this.labelUser.TabIndex = 5;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelVersion.Location = new System.Drawing.Point(218, 15);
            this.labelVersion.Name = "label_0";
            this.labelVersion.Size = new System.Drawing.Size(0, 14);
            this.labelVersion.TabIndex = 4;
            // 
            // pictureBoxEnter
            // 
            this.pictureBoxEnter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxEnter.Location = new System.Drawing.Point(469, 232);
            this.pictureBoxEnter.Name = "pictureBox_0";
            this.pictureBoxEnter.Size = new System.Drawing.Size(110, 40);
            this.pictureBoxEnter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxEnter.TabIndex = 3;
            this.pictureBoxEnter.TabStop = false;
            this.pictureBoxEnter.MouseLeave += new System.EventHandler(pictureBoxEnter_MouseLeave);
            this.pictureBoxEnter.Click += new System.EventHandler(pictureBoxEnter_Click);
            this.pictureBoxEnter.MouseEnter += new System.EventHandler(pictureBoxEnter_MouseEnter);
            // 
            // pictureBoxBackground
            // 
            this.pictureBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxBackground.Name = "pictureBox_1";
            this.pictureBoxBackground.Size = new System.Drawing.Size(640, 400);
            this.pictureBoxBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxBackground.TabIndex = 2;
            this.pictureBoxBackground.TabStop = false;
            // 
            // LoadData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 401);
            this.Controls.Add(this.panelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(656, 439);
            this.MinimumSize = new System.Drawing.Size(656, 439);
            this.Name = "LoadData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "客运票面验证系统";
            this.Load += new System.EventHandler(LoadData_Load);
            this.Shown += new EventHandler(LoadData_Shown);

            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackground)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Unlike the early-return guards elsewhere, this body runs only when TryDecryptSegment(84)
        /// returns true. GetLocalValue returns an empty string on any read error, so a missing or
        /// unreadable config file ends in the first branch below.
        /// </summary>
        private void CheckServerDate()
        {
            if (ProcessMemory.TryDecryptSegment(84))
            {
                string machineCode = GetLocalValue(ProcessMemory.DecryptSegmentText(9124));
                string limitDate = GetLocalValue(ProcessMemory.DecryptSegmentText(9132));
                string localVersion = GetLocalValue(ProcessMemory.DecryptSegmentText(9140));

                // With no machine code or no limit date stored, two files are deleted, a warning
                // is shown and entry is blocked.
                if (machineCode.Length <= 0 || limitDate.Length <= 0)
                {
                    File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9150));
                    File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9168));
                    MessageBox.Show(this, ProcessMemory.DecryptSegmentText(9192), ProcessMemory.DecryptSegmentText(9264), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    pictureBoxEnter.Enabled = false;
                }
                else
                {
                    DataQuery query = new DataQuery();
                    string currentMachineCode = query.GetMachineCode();

                    // The stored machine code must equal the one DataQuery computes for this
                    // machine. Any difference blocks entry the same way as missing data.
                    if (machineCode.CompareTo(currentMachineCode) != 0)
                    {
                        File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9276));
                        File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9294));
                        MessageBox.Show(this, ProcessMemory.DecryptSegmentText(9318), ProcessMemory.DecryptSegmentText(9394), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        pictureBoxEnter.Enabled = false;
                    }
                    else if (localVersion.CompareTo(clientVersion) != 0)
                    {
                        File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9406));
                        File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9424));
                        MessageBox.Show(this, ProcessMemory.DecryptSegmentText(9448), ProcessMemory.DecryptSegmentText(9548), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        pictureBoxEnter.Enabled = false;
                    }
                    else
                    {
                        // A remote date replaces the stored limit only when it is non-empty.
                        // GetRemoteDate returns an empty string on failure, so offline use falls
                        // back to the local limit.
                        string remoteDate = GetRemoteDate(GetLocalValue(ProcessMemory.DecryptSegmentText(9560)), "");
                        if (remoteDate.Length > 0) limitDate = remoteDate;

                        string localDate = sysdate;
                        // This is a plain string comparison, so it orders dates correctly only
                        // when both use the same zero-padded format. Without padding, a value
                        // ending in "9" sorts after one ending in "10".
                        if (localDate.CompareTo(limitDate) > 0)
                        {
                            labelVersion.Text = ProcessMemory.DecryptSegmentText(9580) + localDate + ProcessMemory.DecryptSegmentText(9598) + clientVersion + ProcessMemory.DecryptSegmentText(9604) + limitDate;
                            File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9626));
                            File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(9644));
                            MessageBox.Show(this, ProcessMemory.DecryptSegmentText(9668), ProcessMemory.DecryptSegmentText(9762), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            pictureBoxEnter.Enabled = false;
                        }
                        else
                        {
                            // Within the limit, the label shows the local date, version and limit,
                            // and the enter picture box is enabled.
                            labelVersion.Text = ProcessMemory.DecryptSegmentText(9774) + localDate + ProcessMemory.DecryptSegmentText(9792) + clientVersion + ProcessMemory.DecryptSegmentText(9798) + limitDate;
                            pictureBoxEnter.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a version and path from the first row of an XML file, posts the version to a fixed
        /// URL and reads the reply. Two specific replies mean no update. Any other reply is split
        /// on '|' and must have at least three fields. A shorter reply throws, and the catch sets
        /// isUpdate to false.
        /// </summary>
        private void CheckUpdate()
        {
            if (ProcessMemory.TryDecryptSegment(88)) return;

            try
            {
                if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(9820)))
                {
                    DataSet dsUpdateXml_1 = new DataSet();
                    dsUpdateXml_1.ReadXml(Application.StartupPath + ProcessMemory.DecryptSegmentText(9844), System.Data.XmlReadMode.ReadSchema);

                    string ServerVersion = dsUpdateXml_1.Tables[ProcessMemory.DecryptSegmentText(9868)].Rows[0][ProcessMemory.DecryptSegmentText(9890)].ToString();
                    string ServerPath = dsUpdateXml_1.Tables[ProcessMemory.DecryptSegmentText(9912)].Rows[0][ProcessMemory.DecryptSegmentText(9934)].ToString();

                    string sp = string.Format(ProcessMemory.DecryptSegmentText(9954) + ServerVersion, new object[0]);
                    string url_address = ProcessMemory.DecryptSegmentText(9976);
                    string result = HttpPostClient.PostWithProxy(url_address, sp);

                    if (result == ProcessMemory.DecryptSegmentText(10060))
                    {
                        isUpdate = false;
                    }
                    else if (result == ProcessMemory.DecryptSegmentText(10066))
                    {
                        isUpdate = false;
                    }
                    else
                    {
                        // The fields are used in order: remote version, download path and client
                        // version.
                        string[] strArray = result.Split(new char[] { '|' });

                        string aVersion = strArray[0];
                        string aPath = strArray[1].Replace("http://", ProcessMemory.DecryptSegmentText(10078));
                        string aClientVersion = strArray[2];

                        // Saves the reply together with the local version and path only when a
                        // marker file exists, then deletes that marker.
                        if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(10084)))
                        {
                            DataQuery mySqlite = new DataQuery();
                            mySqlite.SaveUpdateInfo(aVersion, aPath, aClientVersion, ServerVersion, ServerPath);

                            File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(10114));
                        }

                        // Sets isUpdate to true only when the server's client version differs.
                        // When they match, isUpdate keeps whatever value it already had, which
                        // matters because Load can call this method twice.
                        if (aClientVersion.CompareTo(clientVersion) != 0)
                            isUpdate = true;
                    }
                }
                else
                {
                    isUpdate = false;
                }
            }
            catch (Exception)
            {
                isUpdate = false;
            }
        }

        /// <summary>
        /// Posts an empty body and strips spaces from the reply, returning an empty string on any
        /// exception. In Load, an empty string compares lower than any non-empty limit, so a failed
        /// request never counts as expired.
        /// </summary>
        private string GetServerTime()
        {
            try
            {
                String url_address = ProcessMemory.DecryptSegmentText(10144);

                String str = HttpPostClient.PostWithProxy(url_address, "");

                return str.Replace(" ", "");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Rewrites the limit in an XML file: it selects rows with a filter, edits the first match
        /// with a value encrypted by DataQuery.Encrypt, accepts the changes and writes the file
        /// back with its schema. There is no try block, so an empty selection or a read error
        /// throws to the caller's catch in Load.
        /// </summary>
        private void UpdateLimitDate(string value)
        {
            if (ProcessMemory.TryDecryptSegment(92)) return;

            DataSet dsUpdateXml = new DataSet();
            dsUpdateXml.ReadXml(Application.StartupPath + ProcessMemory.DecryptSegmentText(10240), System.Data.XmlReadMode.ReadSchema);

            DataRow[] drAUrows = dsUpdateXml.Tables[ProcessMemory.DecryptSegmentText(10264)].Select(ProcessMemory.DecryptSegmentText(10286));

            drAUrows[0].BeginEdit();

            DataQuery xb = new DataQuery();

            drAUrows[0][ProcessMemory.DecryptSegmentText(10296)] = xb.Encrypt(value, ProcessMemory.DecryptSegmentText(10306));

            drAUrows[0].EndEdit();

            dsUpdateXml.Tables[ProcessMemory.DecryptSegmentText(10344)].AcceptChanges();
            dsUpdateXml.AcceptChanges();
            dsUpdateXml.WriteXml(Application.StartupPath + ProcessMemory.DecryptSegmentText(10366), System.Data.XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Formats code into the request body and posts it. One specific reply, or any exception,
        /// gives an empty string. Any other reply is returned with its spaces removed.
        /// </summary>
        private string GetRemoteDate(string code, string reserved)
        {
            try
            {
                string sp = string.Format(ProcessMemory.DecryptSegmentText(10390), code);
                string url_address = ProcessMemory.DecryptSegmentText(10418);

                string str = HttpPostClient.PostWithProxy(url_address, sp);

                if (str == ProcessMemory.DecryptSegmentText(10504)) return "";

                return str.Replace(" ", "");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reloads the config XML on every call. The first three keys return a value decrypted from
        /// the first row of a table. The last two return the raw value, but only when the column
        /// exists in the first table. An unknown key or any exception returns an empty string.
        /// </summary>
        private string GetLocalValue(string key)
        {
            try
            {
                DataSet dsConfig = new DataSet();
                DataQuery xb = new DataQuery();
                dsConfig.ReadXml(Application.StartupPath + ProcessMemory.DecryptSegmentText(10538), System.Data.XmlReadMode.ReadSchema);

                if (key == ProcessMemory.DecryptSegmentText(10556))
                {
                    return xb.Decrypt(dsConfig.Tables[ProcessMemory.DecryptSegmentText(10564)].Rows[0][ProcessMemory.DecryptSegmentText(10572)].ToString(), ProcessMemory.DecryptSegmentText(10580), Encoding.Default);
                }
                if (key == ProcessMemory.DecryptSegmentText(10620))
                {
                    return xb.Decrypt(dsConfig.Tables[ProcessMemory.DecryptSegmentText(10628)].Rows[0][ProcessMemory.DecryptSegmentText(10636)].ToString(), ProcessMemory.DecryptSegmentText(10644), Encoding.Default);
                }
                if (key == ProcessMemory.DecryptSegmentText(10684))
                {
                    return xb.Decrypt(dsConfig.Tables[ProcessMemory.DecryptSegmentText(10694)].Rows[0][ProcessMemory.DecryptSegmentText(10702)].ToString(), ProcessMemory.DecryptSegmentText(10710), Encoding.Default);
                }
                if (key == ProcessMemory.DecryptSegmentText(10750) && dsConfig.Tables[0].Columns.IndexOf(ProcessMemory.DecryptSegmentText(10770)) >= 0)
                {
                    return dsConfig.Tables[ProcessMemory.DecryptSegmentText(10778)].Rows[0][ProcessMemory.DecryptSegmentText(10786)].ToString();
                }
                if (key == ProcessMemory.DecryptSegmentText(10794) && dsConfig.Tables[0].Columns.IndexOf(ProcessMemory.DecryptSegmentText(10804)) >= 0)
                {
                    return dsConfig.Tables[ProcessMemory.DecryptSegmentText(10812)].Rows[0][ProcessMemory.DecryptSegmentText(10820)].ToString();
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The body runs only when TryDecryptSegment(96) returns true. With the first file present,
        /// the user and system settings decide whether to run an update or open frm110. Without it,
        /// a second file decides between frm110 and the modal frmHao.
        /// </summary>
        private void pictureBoxEnter_Click(object sender, EventArgs e)
        {
            if (ProcessMemory.TryDecryptSegment(96))
            {
                if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(10828)))
                {
                    DataQuery xb = new DataQuery();

                    string gw = xb.ReadUserSetting(ProcessMemory.DecryptSegmentText(10846));

                    string flag = xb.ReadSystemSetting(ProcessMemory.DecryptSegmentText(10864));

                    // The update path needs isUpdate to be set, a non-empty setting gw and a
                    // matching flag. gw has the form mode, separator, day. If the separator is
                    // missing, IndexOf gives -1 and Substring throws, because this handler has no
                    // catch.
                    if (isUpdate && gw.Length > 0 && flag == ProcessMemory.DecryptSegmentText(10884))
                    {
                        string mode = gw.Substring(0, gw.IndexOf(ProcessMemory.DecryptSegmentText(10890)));
                        string day = gw.Substring(1 + gw.IndexOf(ProcessMemory.DecryptSegmentText(10896)));

                        // In the first mode, day must appear inside the weekday text from
                        // GetCurDate. In the second mode, it must equal the day of the month, so
                        // on the 7th only "7" matches.
                        if (mode == ProcessMemory.DecryptSegmentText(10902) && GetCurDate().IndexOf(day) >= 0)
                        {
                            xb.RunUpdate(false);
                        }
                        else
                        if (mode == ProcessMemory.DecryptSegmentText(10908) && day == DateTime.Now.Day.ToString())
                        {
                            xb.RunUpdate(false);
                        }
                        else
                        {
                            // When neither rule matches, a warning is shown and the main form
                            // opens anyway, with this form minimized.
                            MessageBox.Show(this, "本机的日期已经改变，请联系瑞达科技协助解决日期问题！", "告警", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            frm110 frm = new frm110();
                            frm.Show();
                            this.WindowState = FormWindowState.Minimized;
                        }
                    }
                    else
                    {
                        // Without the update conditions the main form always opens, and the
                        // message appears only when an update was detected.
                        if (isUpdate) MessageBox.Show(this, "新版本已经更新，请退出并重新运行程序，使其生效", "告警", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        frm110 frm1 = new frm110();
                        frm1.Show();
                        this.WindowState = FormWindowState.Minimized;
                    }
                }
                else
                {
                    if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(11310)))
                    {
                        if (isUpdate) MessageBox.Show(this, "新版本已经更新，请先安装这些新版本的内容", "告警", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        //直接进入系统
                        frm110 frm1 = new frm110();
                        frm1.Show();
                        this.WindowState = FormWindowState.Minimized;
                    }
                    else
                    {
                        // ShowDialog blocks here, so this form is minimized only after frmHao
                        // closes.
                        frmHao frm2 = new frmHao();
                        frm2.ShowDialog();
                        this.WindowState = FormWindowState.Minimized;
                    }
                }
            }
        }

        private void pictureBoxEnter_MouseEnter(object sender, EventArgs e)
        {
            // Swaps the button image on hover. MouseLeave restores the other resource image.
            pictureBoxEnter.Image = Resource1.enter_enter;
        }

        private void pictureBoxEnter_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxEnter.Image = Resource1.enter_leave;
        }

        /// <summary>
        /// Runs these steps in order: read version and date, check for updates, check the license,
        /// record the screen size, show the user and replace a file. A true result from
        /// TryDecryptSegment(100) skips all of them, leaving clientVersion and sysdate null.
        /// </summary>
        private void LoadData_Load(object sender, EventArgs e)
        {
            if (ProcessMemory.TryDecryptSegment(100)) return;

            DataQuery xb = new DataQuery();
            DataTable dtLocalDate = xb.ExecuteQuery(ProcessMemory.DecryptSegmentText(11532), ProcessMemory.DecryptSegmentText(11568));
            this.clientVersion = dtLocalDate.Rows[0][ProcessMemory.DecryptSegmentText(11590)].ToString();
            this.sysdate = dtLocalDate.Rows[0][ProcessMemory.DecryptSegmentText(11600)].ToString();

            CheckUpdate();

            // The first file leads to the machine-code check in CheckServerDate. Otherwise the
            // second file leads to the limit-file check below. With neither file, the enter
            // picture box keeps its default enabled state.
            if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(11612)))
            {
                labelVersion.Visible = true;//显示更新版本
                CheckServerDate();
            }
            else if (File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(11630)))
            {
                try
                {
                    labelVersion.Visible = true;//显示更新版本

                    string localDate = sysdate;
                    DataSet dsLimit = new DataSet();
                    dsLimit.ReadXml(Application.StartupPath + ProcessMemory.DecryptSegmentText(11654), System.Data.XmlReadMode.ReadSchema);

                    string serverdate = dsLimit.Tables[ProcessMemory.DecryptSegmentText(11678)].Rows[0][ProcessMemory.DecryptSegmentText(11700)].ToString();
                    // The stored limit is decrypted first, then replaced by the remote date when
                    // the server returns one.
                    serverdate = xb.Decrypt(serverdate, ProcessMemory.DecryptSegmentText(11710), Encoding.Default);

                    string remoteDate = GetRemoteDate(dsLimit.Tables[ProcessMemory.DecryptSegmentText(11748)].Rows[0][ProcessMemory.DecryptSegmentText(11770)].ToString(), dsLimit.Tables[ProcessMemory.DecryptSegmentText(11792)].Rows[0][ProcessMemory.DecryptSegmentText(11814)].ToString());
                    if (remoteDate.Length > 0) serverdate = remoteDate;

                    labelVersion.Text = ProcessMemory.DecryptSegmentText(11834) + localDate + ProcessMemory.DecryptSegmentText(11852) + clientVersion + ProcessMemory.DecryptSegmentText(11858) + serverdate;

                    string currDate = GetServerTime();
                    g_sysdate = currDate;

                    // Compares server time, not local time, against the limit, so changing the
                    // local clock does not pass this check. An empty server time never triggers
                    // it.
                    if (currDate.CompareTo(serverdate) > 0)
                    {
                        MessageBox.Show(this, "注意：本机的日期已经超过时限允许范围，不能票面验证操作！", "告警", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // When the server time is past the limit but the local date is not, the
                        // limit is rewritten to ten days before the local date. For example, a
                        // local date D stores D minus 10, so on the next start the local check
                        // below fails.
                        if (!(localDate.CompareTo(serverdate) > 0))
                        {
                            DateTime dt_1 = Convert.ToDateTime(localDate).AddDays(-10);
                            UpdateLimitDate(dt_1.ToString(ProcessMemory.DecryptSegmentText(11982)));
                        }
                        pictureBoxEnter.Enabled = false;
                    }
                    else
                    {
                        // When the server time is within the limit but the local date is past it,
                        // a file is deleted and entry is blocked.
                        if (localDate.CompareTo(serverdate) > 0)
                        {
                            System.IO.File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(12006));
                            MessageBox.Show(this, "注意：当前系统日期已经超出远程服务器配置时域，无法进行票面验证操作。", "告警", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            pictureBoxEnter.Enabled = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in this branch hides the label, deletes a file and shows the
                    // exception text lowercased with one substring removed.
                    labelVersion.Visible = false;
                    System.IO.File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(12132));
                    MessageBox.Show(ex.Message.ToLower().Replace(ProcessMemory.DecryptSegmentText(12156), ""));
                }
            }


            // The screen size is recorded and the update check runs again only when entry is still
            // allowed. Otherwise the version label is hidden.
            if (pictureBoxEnter.Enabled)
            {
                //获取屏幕的分辨率
                Rectangle rect = new Rectangle();
                rect = Screen.GetWorkingArea(this);
                screen_width = rect.Width;
                screen_height = rect.Height;
                CheckUpdate();
            }
            else
            {
                labelVersion.Visible = false;
            }


            //显示用户信息
            string u1 = xb.ReadConfig("username");

            string p1 = xb.ReadConfig("password");

            g_username = u1;
            g_password = p1;

            // Keeps two leading characters for passwords longer than three, so "secret" becomes
            // "se****". Shorter non-empty ones keep one, so "abc" becomes "a**". An empty password
            // is left as it is.
            if (p1.Length > 3)
            {
                p1 = p1.Substring(0, 2).PadRight(p1.Length, '*');//密码
            }
            else if (p1.Length > 0)
            {
                p1 = p1.Substring(0, 1).PadRight(p1.Length, '*');//密码
            }
            // The user label is filled only when a user name is stored.
            if (u1.Length > 0) labelUser.Text = "身份：" + u1 + "    口令：" + p1;

            // Copies with overwrite and then deletes the source, which moves the file while
            // replacing any existing target.
            if (System.IO.File.Exists(Application.StartupPath + ProcessMemory.DecryptSegmentText(12250)))
            {
                System.IO.File.Copy(Application.StartupPath + ProcessMemory.DecryptSegmentText(12290), Application.StartupPath + ProcessMemory.DecryptSegmentText(12330), true);
                System.IO.File.Delete(Application.StartupPath + ProcessMemory.DecryptSegmentText(12368));
            }

        }

        /// <summary>
        /// Matches ".txt" anywhere in the lowercased full path, so a name like "a.txt.bak" is
        /// included. Any path containing "log.txt" is skipped. Each row stores the lowercased file
        /// name after the last backslash.
        /// </summary>
        private DataTable GetFiles()
        {
            if (ProcessMemory.TryDecryptSegment(104)) return new DataTable();


            DataTable files = new DataTable();
            files.Columns.Add("txt", Type.GetType("System.String"));

            String[] allfiles = System.IO.Directory.GetFiles(Application.StartupPath);
            for (int i = 0; i < allfiles.Length; i++)
            {
                if (allfiles[i].ToLower().IndexOf(".txt") >= 0)
                {
                    if (allfiles[i].ToLower().IndexOf("log.txt") >= 0)
                    {
                        continue;
                    }
                    DataRow dr = files.NewRow();
                    dr["txt"] = allfiles[i].ToLower().Substring(allfiles[i].ToLower().LastIndexOf("\\") + 1);
                    files.Rows.Add(dr);
                }
            }
            return files;
        }

        /// <summary>
        /// The INCDATA dialog opens only when at least one matching file was found, and it blocks
        /// until closed.
        /// </summary>
        private void LoadData_Shown(object sender, EventArgs e)
        {
            //自动显示文件列表
            DataTable files = this.GetFiles();
            if (files.Rows.Count > 0)
            {
                INCDATA ximian = new INCDATA(files);
                ximian.ShowDialog();
            }
        }

        /// <summary>
        /// Maps today's weekday to a string used by pictureBoxEnter_Click. All seven days have a
        /// case, so the empty default is never returned.
        /// </summary>
        private string GetCurDate()
        {
            string result = "";

            DateTime dateTime = DateTime.Now;

            switch (dateTime.DayOfWeek)
            {
                case DayOfWeek.Monday:

                     result = ProcessMemory.DecryptSegmentText(12502);
                    break;
                case DayOfWeek.Friday:

                     result = ProcessMemory.DecryptSegmentText(12516);
                 
                    break;

                case DayOfWeek.Saturday:

                     result = ProcessMemory.DecryptSegmentText(12522);
                 
                    break;

                case DayOfWeek.Sunday:

                     result = ProcessMemory.DecryptSegmentText(12528);
                 
                    break;

                case DayOfWeek.Thursday:

                     result = ProcessMemory.DecryptSegmentText(12534);
            
                    break;

                case DayOfWeek.Tuesday:

                     result = ProcessMemory.DecryptSegmentText(12542);
                   
                    break;

                case DayOfWeek.Wednesday:

                     result = ProcessMemory.DecryptSegmentText(12554);
                 
                    break;
            }

            return result;
        }

        /// <summary>
        /// Runs on every mouse entry into the panel. It writes a config value, switches the form
        /// font and stretches the background image to fill the panel.
        /// </summary>
        private void panelMain_MouseEnter(object sender, EventArgs e)
        {
            DataQuery xb = new DataQuery();
            xb.SetConfig(ProcessMemory.DecryptSegmentText(12564), ProcessMemory.DecryptSegmentText(12574));

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));

            pictureBoxBackground.Dock = DockStyle.Fill;
            pictureBoxBackground.SizeMode = PictureBoxSizeMode.StretchImage;//自动拉伸
        }
    }
}
