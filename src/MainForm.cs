/*
 * A window listing the stations from ResourceTables.ItemsPrimary, with two buttons. Import opens
 * an ImportForm, and Browse opens a BrowserForm for the selected entry. The constructor builds the
 * layout and wires both click handlers through InitializeComponent. Dispose releases components
 * only when disposing and the field is not null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainForm : Form
{
    private IContainer components;
    private ListBox stationListBox;
    private Button importButton;
    private Button browseButton;

    public MainForm()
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
        this.stationListBox = new ListBox();
        this.importButton = new Button();
        this.browseButton = new Button();
        this.SuspendLayout();
        // 
        // _listBoxStations
        // 
        this.stationListBox.Items.AddRange(ResourceTables.ItemsPrimary);
        this.stationListBox.Location = new Point(2, 2);
        this.stationListBox.Name = "_listBoxStations";
        this.stationListBox.Size = new Size(290, 316);
        this.stationListBox.TabIndex = 0;
        // 
        // _buttonImport
        // 
        this.importButton.Location = new Point(2, 326);
        this.importButton.Name = "_buttonImport";
        this.importButton.Size = new Size(75, 23);
        this.importButton.TabIndex = 1;
        this.importButton.Text = "導入電台";
        this.importButton.UseVisualStyleBackColor = true;
        this.importButton.Click += new EventHandler(importButton_Click);
        // 
        // _buttonBrowse
        // 
        this.browseButton.Location = new Point(217, 326);
        this.browseButton.Name = "_buttonBrowse";
        this.browseButton.Size = new Size(75, 23);
        this.browseButton.TabIndex = 2;
        this.browseButton.Text = "瀏覽";
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += new EventHandler(browseButton_Click);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(294, 355);
        this.Controls.Add(this.browseButton);
        this.Controls.Add(this.importButton);
        this.Controls.Add(this.stationListBox);
        this.Name = "MainForm";
        this.Text = "電台列表";
        this.ResumeLayout(false);

    }

    private void importButton_Click(Object sender, EventArgs e)
    {
        // Each click creates another non-modal ImportForm, and Show returns at once, so several
        // can be open together.
        new ImportForm().Show();
    }

    /// <summary>
    /// Each entry reads "country; station name", so the station's name follows the ';'. With
    /// nothing selected the address stays empty and BrowserForm shows its own page.
    /// </summary>
    private void browseButton_Click(Object sender, EventArgs e)
    {
        string address = string.Empty;
        if (this.stationListBox.SelectedItem != null)
        {
            address = this.stationListBox.SelectedItem.ToString().Split(';')[1].Trim();
        }
        new BrowserForm(address).Show();
    }
}
