/*
 * Fetches a list of text ads as XML, shows one at a time in a 60-pixel strip along the bottom of
 * the screen, and opens an ad's link when it is clicked. RetrieveAds fills parallel arrays (title,
 * body, link, turl, track, img) and sets qty. AdsScrollerLoop walks those arrays through the
 * static index higherbid, requesting each tracking URL and logo in turn. ActivateScroll then
 * slides the pending ad in over the current one and copies it into the main* fields, which OnGUI
 * draws. Update shrinks the main camera so the strip does not cover the scene, and restores the
 * camera and destroys the object once GUIAbout.unlocked is set or GUIAbout.koins is at least 1.
 */
using System.Collections;
using System.IO;
using UnityEngine;

[System.Serializable]
public class AdTextOneRiot : MonoBehaviour {
    private string[] title;
    private string[] body;
    private string[] link;
    private float[] bid;
    private string[] turl;
    private string[] img;
    private string[] track;
    private int qty;
    private string[] keywords;
    private string keyword;
    public GUIStyle titleStyle;
    public GUIStyle bodyStyle;
    public GUIStyle boldStyle;
    public static int higherbid;
    bool heightset;
    public Texture2D backAd;
    private string myPubIP;

    public string maintitle = string.Empty;
    public string mainbody = string.Empty;
    public string mainlink = string.Empty;
    public string mainurl = string.Empty;
    public string maintrack = string.Empty;
    int scroll;
    public Texture2D maintexture;
    public Texture2D sectexture;
    public Texture2D oneriotimage;

    public void Awake() {
        // Keeps the banner, and the coroutines it runs, alive across scene loads.
        DontDestroyOnLoad(this);
        heightset = false;
    }

    public void Start() => StartCoroutine(AdsScrollerLoop());

    /// <summary>
    /// Used only to fill an empty maintexture after a scene load; Update sets logoloading before
    /// starting it, so only one runs at a time.
    /// </summary>
    public IEnumerator LoadLogo() {
        if (higherbid >= 0 && img != null && !string.IsNullOrEmpty(img[higherbid])) {
            var adinfo = new WWW("http://www.quabetix.com/AdSupport/GifToJpg.php?image=" + WWW.EscapeURL(img[higherbid]));
            yield return adinfo;
            if (string.IsNullOrEmpty(adinfo.error)) maintexture = adinfo.texture;
        }

        // Clearing the flag only after a one-second pause means a failing or empty logo is retried
        // at most about once a second, not every frame.
        yield return new WaitForSeconds(1);
        logoloading = false;
    }

    bool logoloading;

    public void Update() {
        if (GUIAbout.unlocked == false && GUIAbout.koins < 1) {
            if (qty > 0) {
                // A full-height viewport means it has not been shrunk yet, so the adjustment runs
                // once and is not reapplied every frame.
                if (Camera.main.pixelRect.height == Screen.height) {
                    var rect = Camera.main.pixelRect;
                    // Camera pixel rects count from the bottom, so yMin = 60 leaves the bottom 60
                    // pixels free for the strip that OnGUI draws at Screen.height - 60.
                    rect.yMin = 60;
                    Camera.main.pixelRect = rect;
                    rect = Camera.main.pixelRect;
                    rect.yMax = Screen.height;
                    Camera.main.pixelRect = rect;
                }
            }

            if (!maintexture && Application.loadedLevel > 0 && !logoloading) {
                logoloading = true;
                StartCoroutine(LoadLogo());
            }
        }
        else {
            var rect = Camera.main.pixelRect;
            rect.yMin = 0;
            Camera.main.pixelRect = rect;
            rect = Camera.main.pixelRect;
            rect.yMax = Screen.height;
            Camera.main.pixelRect = rect;
            Destroy(gameObject);
        }
    }

    public IEnumerator AdsScrollerLoop() {
        // A pass takes at least 5 + 25 × qty seconds, for example 80 seconds with three ads. Each
        // pass refetches the feed first.
        while (true) {
            StartCoroutine(RetrieveAds());
            // The fetch is not awaited, so the loop relies on it finishing within five seconds. If
            // no feed has ever arrived, qty is 0 and the loop simply waits and refetches.
            yield return new WaitForSeconds(5);

            for (int x = 0; x < qty; x++) {
                higherbid = x;

                WWW adinfo;
                // The fallback house ad leaves track unset, so this check skips the request for
                // it.
                if (!string.IsNullOrEmpty(track[higherbid])) {
                    adinfo = new WWW(track[higherbid]);
                    yield return adinfo;
                }

                // An ad with no logo, or whose logo fails, shows none rather than the previous one.
                sectexture = null;
                if (!string.IsNullOrEmpty(img[higherbid])) {
                    adinfo = new WWW("http://www.quabetix.com/AdSupport/GifToJpg.php?image=" + WWW.EscapeURL(img[higherbid]));
                    yield return adinfo;
                    if (string.IsNullOrEmpty(adinfo.error)) sectexture = adinfo.texture;
                }

                // The next ad is held in higherbid and sectexture, and is drawn just to the right
                // of the current ad until the scroll finishes.
                StartCoroutine(ActivateScroll());
                yield return new WaitForSeconds(25);
            }
        }
    }

    public IEnumerator ActivateScroll() {
        // Moves left by roughly one pixel per elapsed millisecond until scroll reaches
        // -Screen.width. For example, at 60 fps on an 800-pixel screen it moves about 17 pixels a
        // frame, taking about 0.8 s.
        while (scroll > 0 - Screen.width) {
            scroll = (int) (scroll - Mathf.Round(Time.deltaTime * 1000));
            yield return null;
        }

        // By now the pending ad sits exactly where the current one started, so copying it into the
        // main fields and resetting scroll to 0 swaps them without a visible jump.
        maintitle = title[higherbid];
        mainbody = body[higherbid];
        mainlink = link[higherbid];
        mainurl = turl[higherbid];
        maintexture = sectexture;
        scroll = 0;
    }

    public void OnGUI() {
        if (qty > 0) {
            // The strip is 100 pixels wider than the screen, so its edges stay off-screen.
            GUI.DrawTexture(new Rect(-50, Screen.height - 60, Screen.width + 100, 60), backAd);
            // This image is hidden when the fallback house ad is loaded, since that is the only
            // path that sets this source.
            if (turl[0] != "www.quabetix.com") GUI.DrawTexture(new Rect(Screen.width - 70, Screen.height - 55, 50, 50), oneriotimage);

            GUI.Label(new Rect(90 + scroll, Screen.height - 56, Screen.width - 200, 20), maintitle, boldStyle);
            GUI.Label(new Rect(90 + scroll, Screen.height - 38, Screen.width - 180, 32), mainbody, bodyStyle);
            // Unlike the logo button, the title button checks that mainlink is not empty, because
            // before the first swap the main fields are still empty.
            if (GUI.Button(new Rect(Screen.width / 2 + scroll, Screen.height - 54, Screen.width / 2 - 20, 20), mainurl, titleStyle) && !string.IsNullOrEmpty(mainlink)) OpenLink(mainlink);
            if (maintexture) {
                // The empty button is 4 pixels larger than the logo drawn over it, making the
                // whole logo area plus a 2-pixel border clickable.
                if (GUI.Button(new Rect(18 + scroll, Screen.height - 57, 54, 54), string.Empty)) OpenLink(mainlink);
                GUI.DrawTexture(new Rect(20 + scroll, Screen.height - 55, 50, 50), maintexture);
            }

            // The pending ad is offset by a full screen width, so it slides into the current ad's
            // place as scroll goes from 0 to -Screen.width.
            GUI.Label(new Rect(90 + Screen.width + scroll, Screen.height - 56, Screen.width - 200, 20), title[higherbid], boldStyle);
            GUI.Label(new Rect(90 + Screen.width + scroll, Screen.height - 38, Screen.width - 180, 32), body[higherbid], bodyStyle);
            if (GUI.Button(new Rect(Screen.width / 2 + Screen.width + scroll, Screen.height - 54, Screen.width / 2 - 20, 20), turl[higherbid], titleStyle)) OpenLink(link[higherbid]);
            if (sectexture) {
                if (GUI.Button(new Rect(18 + Screen.width + scroll, Screen.height - 57, 54, 54), string.Empty)) OpenLink(link[higherbid]);
                GUI.DrawTexture(new Rect(20 + Screen.width + scroll, Screen.height - 55, 50, 50), sectexture);
            }
        }
    }

    public void OpenLink(string link) {
        // On the Windows player, the link is opened through a small HTML page written into the
        // data folder that redirects at once through a meta refresh; other platforms open the URL
        // directly.
        if (Application.platform == RuntimePlatform.WindowsPlayer) {
            string path = Application.dataPath;
            path = path.Replace("/", "\\");
            path = path + "\\link.html";

            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine("<html><head><title></title> <meta http-equiv=\"REFRESH\"");
            // The link is attribute-encoded so a quote in it cannot end the content attribute
            // early.
            sw.WriteLine("content=\"0;url=" + HtmlAttributeEncode(link) + "\">");
            sw.WriteLine("</head><body></body></html>");
            sw.Flush();
            sw.Close();

            Application.OpenURL(path);
        }
        else
            Application.OpenURL(link);
    }

    /// <summary>
    /// Escapes the five characters that matter inside a quoted HTML attribute, for example
    /// a&amp;b"c becomes a&amp;amp;b&amp;quot;c. Null or empty input gives an empty string.
    /// </summary>
    private static string HtmlAttributeEncode(string value) {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value) {
            switch (c) {
                case '&': sb.Append("&amp;"); break;
                case '<': sb.Append("&lt;"); break;
                case '>': sb.Append("&gt;"); break;
                case '"': sb.Append("&quot;"); break;
                case '\'': sb.Append("&#39;"); break;
                default: sb.Append(c); break;
            }
        }
        return sb.ToString();
    }

    public IEnumerator RetrieveAds() {
        WWW tWWW = new WWW("http://www.quabetix.com/MacPinball/OneRiot.php");

        yield return tWWW;

        // On a failed request nothing is changed, so the previous ads, or none, stay in use.
        if (tWWW.error == null) {
            XMLParser parser = new XMLParser();
            dynamic node = parser.Parse(tWWW.text);


            if (node["search-results"][0]["featured-result-list"] != null && node["search-results"][0]["featured-result-list"][0]["featured-result"].length > 0) {
                // All seven arrays are reallocated to the new count before filling, so each index
                // below qty is valid in every one of them.
                qty = (int) node["search-results"][0]["featured-result-list"][0]["featured-result"].length;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                bid = new float[qty];
                turl = new string[qty];
                img = new string[qty];
                track = new string[qty];
                // The shared index may still point past the new, shorter arrays.
                higherbid = 0;

                for (int x = 0; x < qty; x++) {
                    // Only title and snippet go through CleanText because they are shown as text.
                    // The URLs only have &amp; restored.
                    title[x] = CleanText(WWW.UnEscapeURL(node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["title"][0]["_text"]));
                    body[x] = CleanText(WWW.UnEscapeURL(node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["snippet"][0]["_text"]));
                    link[x] = node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["redirect-url"][0]["_text"]
                        .Replace("&amp;", "&");
                    turl[x] = WWW.UnEscapeURL(node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["source"][0]["_text"]).Replace("&amp;", "&");
                    // Spaces in the displayed source are turned into underscores.
                    turl[x] = turl[x].Replace(" ", "_");
                    track[x] = node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["tracking-url"][0]["_text"]
                        .Replace("&amp;", "&");
                    img[x] = node["search-results"][0]["featured-result-list"][0]["featured-result"][x]["source-logo"][0]["url"][0]["_text"]
                        .Replace("&amp;", "&");
                }
            }
            else {
                // With no featured results, a single built-in house ad replaces the list. It has
                // no tracking URL and no logo.
                qty = 1;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                bid = new float[qty];
                turl = new string[qty];
                track = new string[qty];
                img = new string[qty];
                higherbid = 0;
                title[0] = "Play More Games";
                body[0] = "Visit quabeTix's website and select from our catalog.";
                link[0] = "http://www.quabetix.com/Games/";
                turl[0] = "www.quabetix.com";
                img[0] = null;
            }
        }
    }

    public string CleanText(string tex) {
        string str = tex;
        str = str.Replace("&nbsp;", " ");
        str = str.Replace("&lt;", "<");
        str = str.Replace("&gt;", ">");
        // &lt; and &gt; are decoded before &amp;, so "&amp;lt;" comes out as "&lt;" and not "<".
        // The second &amp; pass unwraps entities that were escaped twice.
        str = str.Replace("&amp;", "&");
        str = str.Replace("&amp;", "&");
        str = str.Replace("&cent;", "¢");
        str = str.Replace("&pound;", "£");
        str = str.Replace("&yen;", "¥");
        str = str.Replace("&euro;", "?");
        str = str.Replace("&copy;", "©");
        str = str.Replace("&reg;", "®");
        str = str.Replace("&quot;", "\"");
        str = str.Replace("&apos;", "'");
        str = str.Replace("&iexcl;", "¡");

        str = str.Replace("&#8217;", "'");
        str = str.Replace("&#8482;", "?");
        str = str.Replace("&#169;", "©");
        // After the known entities are decoded, any remaining numeric entity with 2 to 6 digits,
        // or named entity with 2 to 6 letters, is removed rather than shown raw. For example,
        // "&hellip;" disappears.
        str = System.Text.RegularExpressions.Regex.Replace(str, "&#[0-9]{2,6};", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        str = System.Text.RegularExpressions.Regex.Replace(str, "&[a-zA-Z]{2,6};", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Bold tags are removed after decoding, so tags that arrived escaped as "&lt;b&gt;" are
        // stripped as well.
        str = str.Replace("<b>", string.Empty);
        str = str.Replace("</b>", string.Empty);
        return str;
    }
}
