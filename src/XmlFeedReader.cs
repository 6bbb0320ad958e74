using System.Net;
using System.Text;
using System.IO;
using System.Web;
using System.Xml;

/// <summary>
/// XMLを管理するクラスです。
/// </summary>
public sealed class XmlFeedReader
{
    /// <summary>
    /// xmlドキュメントです。
    /// </summary>
    private XmlDocument _xmlDoc;

    /// <summary>
    /// URLです。
    /// </summary>
    private string _url = string.Empty;

    #region "コンストラクタ/デストラクタ"

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    public XmlFeedReader()
    {
        // -------
        // XmlDocumentインスタンス作成
        // -------
        _xmlDoc = new XmlDocument();
    }

    /// <summary>
    /// デストラクタです。
    /// </summary>
    ~XmlFeedReader()
    {
    }

    #endregion

    /// <summary>
    /// URLを設定します。
    /// </summary>
    /// <param name="urlString">設定するURLの文字列です。</param>
    public void SetSourceUrl(string urlString)
    {
        // -------
        // メンバ変数に保存
        // -------
        this._url = urlString;
    }
    /// <summary>
    /// URLからxmlドキュメントを読み込みます。
    /// </summary>
    public void LoadFromUrl()
    {
        // -------
        // url文字列があるかどうか
        // -------
        if (_url != string.Empty)
        {
            // -------
            // http request インスタンスを作成
            // -------
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
            // -------
            // レスポンスタイムアウトを30秒設定
            // -------
            request.Timeout = 30000;
            // -------
            // ヘッダーにユーザーエージェント情報を追加
            // -------
            request.UserAgent = ALB.Settings.Default.MozillaVersion;

            // -------
            // アクセスの実行、結果取得
            // -------
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // -------
            // レスポンスストリームを取得
            // -------
            Stream stream = response.GetResponseStream();
            // -------
            // エンコードを取得
            // -------
            Encoding encode = Encoding.GetEncoding(ALB.Settings.Default.Encode);
            // -------
            // テキストストリームにレスポンスストリームを取得
            // -------
            StreamReader reader = new StreamReader(stream, encode);

            // -------
            // xmlテキストリーダーにテキストストリームを読ませる
            // -------
            XmlTextReader xmlreader = new XmlTextReader(reader);
            // Resolvers are cleared on both reader and document before Load, so the feed's DTDs or
            // external entities are not fetched.
            xmlreader.XmlResolver = null;
            this._xmlDoc.XmlResolver = null;
            // Load replaces whatever the document held before. Malformed XML throws here; the reader,
            // and with it the response stream, is closed either way. With an empty URL nothing is
            // loaded and the previous document stays.
            try
            {
                this._xmlDoc.Load(xmlreader);
            }
            finally
            {
                xmlreader.Close();
            }
        }
    }

    /// <summary>
    /// 最初のノードのテキストを取得します。
    /// </summary>
    /// <param name="tag">取得するタグ情報です。</param>
    /// <returns>取得したテキストです。</returns>
    public string GetElementText(string tag)
    {
        // Stays empty when no element matches or no document has been loaded yet.
        string rtnStr = string.Empty;

        // -------
        // xml要素のタグからノードリストを取得
        // -------
        XmlNodeList list = this._xmlDoc.GetElementsByTagName(tag);

        // -------
        // nullでなければ、
        // -------
        if (list[0] != null)
        {
            // -------
            // ノード内のテキストを文字列に追加
            // -------
            rtnStr += list[0].InnerText;
        }

        // Only the first match in document order is read. InnerText joins the text of all its
        // descendants.
        return rtnStr;
    }

    /// <summary>
    /// ノードリストを取得します。
    /// </summary>
    /// <param name="tag">取得するタグ情報です。</param>
    /// <returns>取得したノードリストです。</returns>
    public XmlNodeList GetElementsByTag(string tag)
    {
        // The tag is matched against the qualified name, so a prefixed element needs its prefix.
        // Passing "*" matches every element.
        XmlNodeList rtnList = null;

        // -------
        // xml要素からタグに関する情報をノードリストに取得
        // -------
        rtnList = this._xmlDoc.GetElementsByTagName(tag);

        // An empty list comes back when nothing matches, never null.
        return rtnList;
    }

    /// <summary>
    /// xmlドキュメントオブジェクト要素からstring型に変換します。
    /// </summary>
    /// <param name="xmlDoc">変換するxmlドキュメントオブジェクトです。</param>
    /// <returns>変換した文字列です。</returns>
    public string DocumentToText(XmlDocument xmlDoc)
    {
        return xmlDoc.OuterXml;
    }
}
