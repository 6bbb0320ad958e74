/*
 * Hosts a browser control that fills the form, and navigates it each time the form becomes
 * visible. The address from the constructor or SetUrl is read only at that moment. A non-empty
 * address becomes an escaped search query, and an empty one opens a fixed page.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

public sealed class BrowserForm : Form
{
    private IContainer components;
    private string address = string.Empty;
    private WebBrowser webBrowser;
    public BrowserForm()
    {
        this.InitializeComponent();
    }
    public BrowserForm(string address)
    {
        this.InitializeComponent();
        this.address = address;
    }
    /// <summary>
    /// This only stores the address; the page changes the next time the form becomes visible.
    /// </summary>
    public void SetUrl(string address)
    {
        this.address = address;
    }
    private void BrowserForm_Load(Object sender, EventArgs e)
    {
    }

    private void BrowserForm_VisibleChanged(Object sender, EventArgs e)
    {
        // VisibleChanged also fires when the form is hidden, and this check limits navigation to
        // showing it.
        if (this.Visible)
        {
            string url = string.Empty;
            if (address != String.Empty)
            {
                // The address is escaped into the search query, so '&', '#' or spaces stay part of
                // it. An empty address falls back to a fixed page.
                url = "http://hi.baidu.com/search?q=" + Uri.EscapeDataString(address);
                this.webBrowser.Navigate(url);
            }
            else
            {
                url = "http://hi.baidu.com/vallazo/blog/item/dd34ea53c770892b24754435.html";
                this.webBrowser.Navigate(url);
            }
        }
    }
    private void webBrowser_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
    {
    }
    // 清理資源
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
        this.webBrowser = new WebBrowser();
        this.SuspendLayout();
        // 
        // webBrowser1
        // 
        this.webBrowser.Dock = DockStyle.Fill;
        this.webBrowser.Location = new Point(0, 0);
        this.webBrowser.MinimumSize = new Size(20, 20);
        this.webBrowser.Name = "webBrowser1";
        this.webBrowser.Size = new Size(397, 185);
        this.webBrowser.TabIndex = 0;
        this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
        // 
        // AboutForm
        // 

        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(397, 185);
        this.Controls.Add(this.webBrowser);
        this.Name = "AboutForm";
        this.Load += new EventHandler(BrowserForm_Load);
        this.VisibleChanged += new EventHandler(BrowserForm_VisibleChanged);
        this.ResumeLayout(false);

    }
}
