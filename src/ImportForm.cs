/*
 * Turns pasted text into labeled fields and writes them as a row of the cri table in a database
 * file. getDataButton_Click splits the input into '|'-separated sections and fills the name, URL,
 * bit-rate and logo boxes, and the user completes the rest. okButton_Click requires nine boxes to
 * be non-empty. It then builds an INSERT with quote-doubled values, runs it and clears most
 * fields. downloadButton_Click, which starts disabled, inserts name and URL pairs read from a text
 * file, one row per line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

public sealed class ImportForm : Form
{
    private IContainer components;
    private TextBox inputTextBox;
    private Label nameLabel;
    private TextBox nameTextBox;
    private Label url1Label;
    private TextBox url1TextBox;
    private Label url2Label;
    private TextBox url2TextBox;
    private Label mp3BroadbandLabel;
    private Label mp3NarrowbandLabel;
    private TextBox mp3BroadbandTextBox;
    private TextBox mp3NarrowbandTextBox;
    private Label wmaBroadbandLabel;
    private Label wmaNarrowbandLabel;
    private TextBox wmaBroadbandTextBox;
    private TextBox wmaNarrowbandTextBox;
    private Label categoriesLabel;
    private TextBox categoriesTextBox;
    private Button okButton;
    private Label logoLabel;
    private TextBox logoUrlTextBox;
    private Button getDataButton;
    private Label homepageLabel;
    private TextBox homepageTextBox;
    private Button downloadButton;

    public ImportForm()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(Boolean disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.inputTextBox = new TextBox();
        this.nameLabel = new Label();
        this.nameTextBox = new TextBox();
        this.url1Label = new Label();
        this.url1TextBox = new TextBox();
        this.url2Label = new Label();
        this.url2TextBox = new TextBox();
        this.mp3BroadbandLabel = new Label();
        this.mp3NarrowbandLabel = new Label();
        this.mp3BroadbandTextBox = new TextBox();
        this.mp3NarrowbandTextBox = new TextBox();
        this.wmaBroadbandLabel = new Label();
        this.wmaNarrowbandLabel = new Label();
        this.wmaBroadbandTextBox = new TextBox();
        this.wmaNarrowbandTextBox = new TextBox();
        this.categoriesLabel = new Label();
        this.categoriesTextBox = new TextBox();
        this.okButton = new Button();
        this.logoLabel = new Label();
        this.logoUrlTextBox = new TextBox();
        this.getDataButton = new Button();
        this.homepageLabel = new Label();
        this.homepageTextBox = new TextBox();
        this.downloadButton = new Button();
        this.SuspendLayout();
        // 
        // _extendedTextBoxInput
        // 
        this.inputTextBox.Location = new Point(2, 0);
        this.inputTextBox.Multiline = true;
        this.inputTextBox.Name = "_extendedTextBoxInput";
        this.inputTextBox.Size = new Size(690, 164);
        this.inputTextBox.TabIndex = 0;
        // 
        // _labelName
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(2, 170);
        this.nameLabel.Name = "_labelName";
        this.nameLabel.Size = new Size(35, 12);
        this.nameLabel.TabIndex = 1;
        this.nameLabel.Text = "Name:";
        // 
        // _textBoxName
        // 
        this.nameTextBox.Location = new Point(44, 170);
        this.nameTextBox.Name = "_textBoxName";
        this.nameTextBox.Size = new Size(648, 21);
        this.nameTextBox.TabIndex = 2;
        // 
        // _labelURL1
        // 
        this.url1Label.AutoSize = true;
        this.url1Label.Location = new Point(2, 197);
        this.url1Label.Name = "_labelURL1";
        this.url1Label.Size = new Size(35, 12);
        this.url1Label.TabIndex = 3;
        this.url1Label.Text = "URL1:";
        // 
        // _textBoxURL1
        // 
        this.url1TextBox.Location = new Point(44, 197);
        this.url1TextBox.Name = "_textBoxURL1";
        this.url1TextBox.Size = new Size(648, 21);
        this.url1TextBox.TabIndex = 4;
        // 
        // _labelURL2
        // 
        this.url2Label.AutoSize = true;
        this.url2Label.Location = new Point(2, 228);
        this.url2Label.Name = "_labelURL2";
        this.url2Label.Size = new Size(41, 12);
        this.url2Label.TabIndex = 5;
        this.url2Label.Text = "URL2: ";
        // 
        // _textBoxURL2
        // 
        this.url2TextBox.Location = new Point(44, 224);
        this.url2TextBox.Name = "_textBoxURL2";
        this.url2TextBox.Size = new Size(648, 21);
        this.url2TextBox.TabIndex = 6;
        // 
        // _labelBitRateBroadbandMp3
        // 
        this.mp3BroadbandLabel.AutoSize = true;
        this.mp3BroadbandLabel.Location = new Point(2, 271);
        this.mp3BroadbandLabel.Name = "_labelBitRateBroadbandMp3";
        this.mp3BroadbandLabel.Size = new Size(47, 12);
        this.mp3BroadbandLabel.TabIndex = 7;
        this.mp3BroadbandLabel.Text = "寬頻MP3";
        // 
        // _labelBitRateNarrowbandMp3
        // 
        this.mp3NarrowbandLabel.AutoSize = true;
        this.mp3NarrowbandLabel.Location = new Point(2, 301);
        this.mp3NarrowbandLabel.Name = "_labelBitRateNarrowbandMp3";
        this.mp3NarrowbandLabel.Size = new Size(71, 12);
        this.mp3NarrowbandLabel.TabIndex = 8;
        this.mp3NarrowbandLabel.Text = "窄頻(撥號)MP3";
        // 
        // _textBoxMp3Broadband
        // 
        this.mp3BroadbandTextBox.Location = new Point(55, 268);
        this.mp3BroadbandTextBox.Name = "_textBoxMp3Broadband";
        this.mp3BroadbandTextBox.Size = new Size(247, 21);
        this.mp3BroadbandTextBox.TabIndex = 9;
        // 
        // _textBoxMp3Narrowband
        // 
        this.mp3NarrowbandTextBox.Location = new Point(73, 301);
        this.mp3NarrowbandTextBox.Name = "_textBoxMp3Narrowband";
        this.mp3NarrowbandTextBox.Size = new Size(247, 21);
        this.mp3NarrowbandTextBox.TabIndex = 10;
        // 
        // _labelBitRateBroadbandWma
        // 
        this.wmaBroadbandLabel.AutoSize = true;
        this.wmaBroadbandLabel.Location = new Point(347, 271);
        this.wmaBroadbandLabel.Name = "_labelBitRateBroadbandWma";
        this.wmaBroadbandLabel.Size = new Size(53, 12);
        this.wmaBroadbandLabel.TabIndex = 11;
        this.wmaBroadbandLabel.Text = "寬頻WMA";
        // 
        // _labelBitRateNarrowbandWma
        // 
        this.wmaNarrowbandLabel.AutoSize = true;
        this.wmaNarrowbandLabel.Location = new Point(347, 304);
        this.wmaNarrowbandLabel.Name = "_labelBitRateNarrowbandWma";
        this.wmaNarrowbandLabel.Size = new Size(41, 12);
        this.wmaNarrowbandLabel.TabIndex = 12;
        this.wmaNarrowbandLabel.Text = "窄頻WMA";
        // 
        // _textBoxWmaBroadband
        // 
        this.wmaBroadbandTextBox.Location = new Point(406, 271);
        this.wmaBroadbandTextBox.Name = "_textBoxWmaBroadband";
        this.wmaBroadbandTextBox.Size = new Size(247, 21);
        this.wmaBroadbandTextBox.TabIndex = 13;
        this.wmaBroadbandTextBox.Text = "Typical WMA Broadband";
        // 
        // _textBoxWmaNarrowband
        // 
        this.wmaNarrowbandTextBox.Location = new Point(406, 304);
        this.wmaNarrowbandTextBox.Name = "_textBoxWmaNarrowband";
        this.wmaNarrowbandTextBox.Size = new Size(247, 21);
        this.wmaNarrowbandTextBox.TabIndex = 14;
        // 
        // _labelCategories
        // 
        this.categoriesLabel.AutoSize = true;
        this.categoriesLabel.Location = new Point(0, 396);
        this.categoriesLabel.Name = "_labelCategories";
        this.categoriesLabel.Size = new Size(29, 12);
        this.categoriesLabel.TabIndex = 15;
        this.categoriesLabel.Text = "地區:";
        // 
        // _textBoxCategories
        // 
        this.categoriesTextBox.Location = new Point(35, 387);
        this.categoriesTextBox.Name = "_textBoxCategories";
        this.categoriesTextBox.Size = new Size(648, 21);
        this.categoriesTextBox.TabIndex = 16;
        // 
        // _buttonOK
        // 
        this.okButton.Location = new Point(406, 449);
        this.okButton.Name = "_buttonOK";
        this.okButton.Size = new Size(75, 23);
        this.okButton.TabIndex = 18;
        this.okButton.Text = "寫數據庫";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(okButton_Click);
        // 
        // _labelLogo
        // 
        this.logoLabel.AutoSize = true;
        this.logoLabel.Location = new Point(2, 329);
        this.logoLabel.Name = "_labelLogo";
        this.logoLabel.Size = new Size(59, 12);
        this.logoLabel.TabIndex = 19;
        this.logoLabel.Text = "Logo URL:";
        // 
        // _textBoxLogoURL
        // 
        this.logoUrlTextBox.Location = new Point(73, 329);
        this.logoUrlTextBox.Name = "_textBoxLogoURL";
        this.logoUrlTextBox.Size = new Size(341, 21);
        this.logoUrlTextBox.TabIndex = 20;
        // 
        // _buttonGetData
        // 
        this.getDataButton.Location = new Point(214, 449);
        this.getDataButton.Name = "_buttonGetData";
        this.getDataButton.Size = new Size(75, 23);
        this.getDataButton.TabIndex = 21;
        this.getDataButton.Text = "分析數據";
        this.getDataButton.UseVisualStyleBackColor = true;
        this.getDataButton.Click += new EventHandler(getDataButton_Click);
        // 
        // _labelHomepage
        // 
        this.homepageLabel.AutoSize = true;
        this.homepageLabel.Location = new Point(2, 361);
        this.homepageLabel.Name = "_labelHomepage";
        this.homepageLabel.Size = new Size(29, 12);
        this.homepageLabel.TabIndex = 22;
        this.homepageLabel.Text = "網址:";
        // 
        // _textBoxHomepage
        // 
        this.homepageTextBox.Location = new Point(35, 356);
        this.homepageTextBox.Name = "_textBoxHomepage";
        this.homepageTextBox.Size = new Size(648, 21);
        this.homepageTextBox.TabIndex = 23;
        // 
        // _buttonDownload
        // 
        this.downloadButton.Enabled = false;
        this.downloadButton.Location = new Point(543, 449);
        this.downloadButton.Name = "_buttonDownload";
        this.downloadButton.Size = new Size(75, 23);
        this.downloadButton.TabIndex = 24;
        this.downloadButton.Text = "下載數據";
        this.downloadButton.UseVisualStyleBackColor = true;
        this.downloadButton.Click += new EventHandler(downloadButton_Click);
        // 
        // ExtendedTextBoxInput
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(704, 488);
        this.Controls.Add(this.downloadButton);
        this.Controls.Add(this.homepageTextBox);
        this.Controls.Add(this.homepageLabel);
        this.Controls.Add(this.getDataButton);
        this.Controls.Add(this.logoUrlTextBox);
        this.Controls.Add(this.logoLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.categoriesTextBox);
        this.Controls.Add(this.categoriesLabel);
        this.Controls.Add(this.wmaNarrowbandTextBox);
        this.Controls.Add(this.wmaBroadbandTextBox);
        this.Controls.Add(this.wmaNarrowbandLabel);
        this.Controls.Add(this.wmaBroadbandLabel);
        this.Controls.Add(this.mp3NarrowbandTextBox);
        this.Controls.Add(this.mp3BroadbandTextBox);
        this.Controls.Add(this.mp3NarrowbandLabel);
        this.Controls.Add(this.mp3BroadbandLabel);
        this.Controls.Add(this.url2TextBox);
        this.Controls.Add(this.url2Label);
        this.Controls.Add(this.url1TextBox);
        this.Controls.Add(this.url1Label);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.inputTextBox);
        this.Name = "ExtendedTextBoxInput";
        this.Text = "ExtendedTextBoxInput";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Section indexes depend on the count: with 8 sections a WMA narrowband section sits at index
    /// 2 and shifts the MP3 sections up by one. Any exception, such as too few sections, is caught
    /// silently, leaving the boxes filled only up to that point.
    /// </summary>
    private void getDataButton_Click(Object sender, EventArgs e)
    {
        try
        {
            // Splitting on each newline character separately leaves empty strings between CR and
            // LF. For example, "a|b\r\nc" gives "a|b", "" and "c", and after blank entries are
            // dropped it joins to "a|b;c;".
            string[] lines = this.inputTextBox.Text.Split(Environment.NewLine.ToCharArray());
            string joined = string.Empty;
            foreach (string line in lines)
            {
                if (line.Trim() != string.Empty)
                {
                    joined += line + ";";
                }
            }
            // 獲取基本信息
            string[] parts = joined.Split('|');
            this.nameTextBox.Text = parts[0]; // 名稱信息
            // Sections 1 and 2 are joined with no separator, while URL2 below takes only the first
            // space-separated word of section 1.
            this.url1TextBox.Text = parts[1] + parts[2]; // URL
            // In the 8-section form, the WMA value is the text between the first and second ':' of
            // section 2. Otherwise "N/A" is used, which still passes the non-empty check when
            // saving.
            if (parts.Length == 8)
            {
                string wmaPart = parts[2];
                string[] wmaFields = wmaPart.Split(':');
                string wmaValue = wmaFields[1];
                this.wmaNarrowbandTextBox.Text = wmaValue.Trim(); // 窄頻Wma
            }
            else
            {
                this.wmaNarrowbandTextBox.Text = "N/A";
            }
            string urlPart = parts[1];
            {
                string[] urlFields = urlPart.Split(' ');
                this.url2TextBox.Text = urlFields[0];
                string[] broadbandFields;
                if (parts.Length == 8)
                    broadbandFields = parts[3].Split(' ');
                else
                    broadbandFields = parts[2].Split(' ');
                string broadband = "";
                // This picks the first space-separated word that contains "size" anywhere
                // (case-sensitive). For example, "128k size=3MB" yields "size=3MB", and if no word
                // matches, the box is left empty.
                Regex sizePattern = new Regex(@"(size){1}");
                foreach (string field in broadbandFields)
                {
                    Match match = sizePattern.Match(field);
                    if (match.Success == true)
                    {
                        broadband = field;
                        break;
                    }
                }
                this.mp3BroadbandTextBox.Text = broadband;

                string[] narrowbandFields;
                if (parts.Length == 8)
                    narrowbandFields = parts[4].Split(' ');
                else
                    narrowbandFields = parts[3].Split(' ');
                string narrowband = "";
                foreach (string field in narrowbandFields)
                {
                    Match match = sizePattern.Match(field);
                    if (match.Success == true)
                    {
                        narrowband = field;
                        break;
                    }
                }
                this.mp3NarrowbandTextBox.Text = narrowband; // 比特率信息MP3窄頻
                {
                    // The logo section is always the second-to-last one. The value is all the text
                    // after its first ':', so a URL keeps its own "http:".
                    string logoPart = parts[parts.Length - 2];
                    string logoUrl = logoPart.Split(new char[] { ':' }, 2)[1].Trim();
                    this.logoUrlTextBox.Text = logoUrl; // Logo链接
                }
            }
        }
        catch (Exception)
        { }
    }

    /// <summary>
    /// This is the process working directory, so the database path depends on where the program was
    /// started, not where it is installed.
    /// </summary>
    private string GetCurrentDirectory()
    {
        return Environment.CurrentDirectory;
    }

    /// <summary>
    /// Doubling each single quote keeps a value inside its '...' SQL literal: "it's" becomes
    /// "it''s". A null value is returned unchanged.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    private void okButton_Click(Object sender, EventArgs e)
    {
        try
        {
            // Categories is the only box that may be empty. WMA broadband starts with default
            // text, so it passes unless the user clears it.
            if (this.nameTextBox.Text != String.Empty && this.url1TextBox.Text != String.Empty && this.url2TextBox.Text != String.Empty && this.mp3BroadbandTextBox.Text != string.Empty && this.mp3NarrowbandTextBox.Text != string.Empty && this.wmaBroadbandTextBox.Text != string.Empty && this.wmaNarrowbandTextBox.Text != string.Empty && this.logoUrlTextBox.Text != string.Empty && this.homepageTextBox.Text != string.Empty)
            {
                string name = this.nameTextBox.Text.Trim();
                string url1 = this.url1TextBox.Text.Trim();
                string url2 = this.url2TextBox.Text.Trim();
                string mp3Broadband = this.mp3BroadbandTextBox.Text.Trim();
                string mp3Narrowband = this.mp3NarrowbandTextBox.Text.Trim();
                string wmaBroadband = this.wmaBroadbandTextBox.Text.Trim();
                string wmaNarrowband = this.wmaNarrowbandTextBox.Text.Trim();
                string logoUrl = this.logoUrlTextBox.Text.Trim();
                string homepage = this.homepageTextBox.Text.Trim();
                string categories = this.categoriesTextBox.Text.Trim();
                SqlCeHelper helper = new SqlCeHelper();
                string connectionString = "Data Source=" + this.GetCurrentDirectory() + @"\CRIDB.sdf" + ";Password= ;";
                helper.Open(connectionString);
                helper.commandText = @"INSERT INTO cri ([Name],[URL1],[URL2],[Typical MP3 Broadband],[Typical MP3 Narrowband],[Typical WMA Broadband],[Typical WMA Narrowband],[Categories],[Logo URL],[Homepage]) values('" + EscapeSql(name) + "','" + EscapeSql(url1) + "','" + EscapeSql(url2) + "','" + EscapeSql(mp3Broadband) + "','" + EscapeSql(mp3Narrowband) + "','" + EscapeSql(wmaBroadband) + "','" + EscapeSql(wmaNarrowband) + "','" + EscapeSql(categories) + "','" + EscapeSql(logoUrl) + "','" + EscapeSql(homepage) + "')";
                if (helper.TryExecute() == true)
                {
                    MessageBox.Show("寫入成功!");
                }
                // The fields are cleared whether or not the insert reported success; only the
                // message depends on the result.
                this.ClearFields();
                helper.CloseResources();
            }
        }
        catch (Exception ex)
        {
            string message = ex.ToString();
            MessageBox.Show(message);
        }
    }

    /// <summary>
    /// The two WMA boxes are not reset, so their values carry over to the next entry.
    /// </summary>
    private void ClearFields()
    {
        this.inputTextBox.Text = string.Empty;
        this.nameTextBox.Text = string.Empty;
        this.url1TextBox.Text = string.Empty;
        this.url2TextBox.Text = string.Empty;
        this.mp3BroadbandTextBox.Text = string.Empty;
        this.mp3NarrowbandTextBox.Text = string.Empty;
        this.categoriesTextBox.Text = string.Empty;
        this.logoUrlTextBox.Text = string.Empty;
        this.homepageTextBox.Text = string.Empty;
    }

    /// <summary>
    /// Each line must contain a ';': text before it is the name, and text after it, up to any
    /// second ';', is the URL.
    /// </summary>
    private void downloadButton_Click(Object sender, EventArgs e)
    {
        string path = @"D:\Program Files\FreeInternetRadio\Query.txt";

        string[] lines = System.IO.File.ReadAllLines(path);
        foreach (string line in lines)
        {
            string name = line.Split(';')[0];
            string url = line.Split(';')[1];
            this.InsertStation(name, url);
        }
    }
    /// <summary>
    /// Opens its own connection for each row and fills only Name and URL1. Its errors are caught
    /// here, so one bad row shows a message and the download loop goes on.
    /// </summary>
    private void InsertStation(string name, string url)
    {
        try
        {
            SqlCeHelper helper = new SqlCeHelper();
            string connectionString = "Data Source=" + this.GetCurrentDirectory() + @"\CRIDB.sdf" + ";Password= ;";
            helper.Open(connectionString);
            name = name.Trim();
            url = url.Trim();
            string query = "INSERT INTO cri ([Name],[URL1]) values('" + EscapeSql(name) + "','" + EscapeSql(url) + "')";
            helper.commandText = query;
            if (helper.TryExecute() == false)
            {
                MessageBox.Show("發生錯誤!");
            }
            helper.CloseResources();
        }
        catch (Exception ex)
        {
            string message = ex.ToString();
            MessageBox.Show(message);
        }
    }
}
