/*
 * Shows a scrolling text ad banner in the bottom 60 pixels of the screen while GUIAbout.unlocked
 * is false and GUIAbout.koins is below one. Start fetches the public IP and a keyword list, then
 * starts AdsScrollerLoop, which alternates RetrieveAds and ActivateScroll. RetrieveAds fills
 * parallel per-listing arrays and picks the highest bid. OnGUI draws the current ad and that
 * highest-bid ad side by side, both offset by scroll. Update shrinks the main camera's viewport to
 * make room for the banner, and restores it and destroys the object once the condition ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class AdTextLocalPages:MonoBehaviour
{
    //ad scroller
    private string[] title;
    private string[] body;
    private string[] link;
    private float[] bid;
    private string[] turl;
    private string[] img;
    /// <summary>
    /// qty stays 0 until the first response arrives, so until then OnGUI draws nothing and Update
    /// leaves the camera untouched.
    /// </summary>
    private int qty;
    private string[] keywords;
    private string keyword;
    public GUIStyle titleStyle;
    public GUIStyle bodyStyle;
    public GUIStyle boldStyle;
    private int higherbid;
    private bool heightset;

    public Texture2D backAd;

    private string myPubIP;
    /// <summary>
    /// The main fields start empty, so the main slot shows blank text until the first
    /// ActivateScroll copies an ad into it.
    /// </summary>
    public AdTextLocalPages()
    {
        maintitle = string.Empty;
        mainbody = string.Empty;
        mainlink = string.Empty;
        mainurl = string.Empty;
    }

    public virtual void Awake()
    {
        // Keeps the banner across scene loads; the Destroy call in Update is what removes it.
        DontDestroyOnLoad(this);
        heightset = false;
    }

    public virtual IEnumerator Start()
    {
        WWW www = new WWW("http://www.quabetix.example/AdSupport/MyIP.php");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            myPubIP = www.text;
            // Spaces are stripped because the IP is appended unescaped to the ad query string. On
            // failure myPubIP stays null, which concatenates as an empty string.
            myPubIP = myPubIP.Replace(" ", string.Empty);
        }

        WWW www2 = new WWW("http://www.quabetix.example/AdSupport/KeywordsLP.txt");
        yield return www2;
        if (string.IsNullOrEmpty(www2.error))
        {
            string[] lines = www2.text.Split(new char[] { '\n' });
            keywords = new String[lines.Length];
		    // The split is on '\n' only, so a trailing newline adds one empty keyword that can be
		    // picked.
		    keywords = www2.text.Split(new char[] { '\n' });
        }
        // Without the keyword list the fetch goes out with an empty keyword.
        else keywords = new string[] { string.Empty };

        // The loop starts only after both requests finish, so keywords is set before RetrieveAds
        // indexes it.
        StartCoroutine(AdsScrollerLoop());
    }

    public virtual void Update()
    {

        //initial setup
        if (!GUIAbout.unlocked && GUIAbout.koins < 1)
        {

            if (qty > 0)
            {
                // The viewport is narrowed only while it still spans the full height, so this runs
                // once rather than every frame.
                if (Camera.main.pixelRect.height == Screen.height)
                {
                    Rect tmpPixelRect = Camera.main.pixelRect;
                    // Raising yMin to 60 leaves the bottom 60 pixels for the banner, which OnGUI
                    // draws at Screen.height - 60 because GUI coordinates start at the top. yMax
                    // is then reset to keep the top edge at the screen top.
                    tmpPixelRect.yMin = 60;
                    Camera.main.pixelRect = tmpPixelRect;
                    tmpPixelRect = Camera.main.pixelRect;
                    tmpPixelRect.yMax = Screen.height;
                    Camera.main.pixelRect = tmpPixelRect;
                }
            }

        }
        else
        {
            // The full-height viewport is restored before the object is destroyed, because nothing
            // else would undo the 60-pixel shrink.
            Rect tmpPixelRect = Camera.main.pixelRect;
            tmpPixelRect.yMin = 0;
            Camera.main.pixelRect = tmpPixelRect;
            tmpPixelRect = Camera.main.pixelRect;
            tmpPixelRect.yMax = Screen.height;
            Camera.main.pixelRect = tmpPixelRect;

            Destroy(gameObject);
        }
    }

    public string maintitle;
    public string mainbody;
    public string mainlink;
    public string mainurl;
    public int scroll;

    /// <summary>
    /// RetrieveAds runs at t=0, the scroll at t=10 and the next fetch at t=20. Both run as separate
    /// coroutines, so these waits do not grow with request time.
    /// </summary>
    public virtual IEnumerator AdsScrollerLoop()
    {
        while (true)
        {

            StartCoroutine(RetrieveAds());
            yield return new WaitForSeconds(10);
            StartCoroutine(ActivateScroll());
            yield return new WaitForSeconds(10);
        }
    }


    public virtual IEnumerator ActivateScroll()
    {

        // scroll drops by about 1000 pixels per second. On an 800-wide screen it reaches -800 in
        // about 0.8 s, when the second ad sits exactly in the main slot.
        while (scroll > 0 - Screen.width)
        {
            scroll -= (int)Mathf.Round(Time.deltaTime * 1000);
            yield return null;
        }

        // Copying the second ad into the main fields and zeroing scroll leaves the picture
        // unchanged, so the next scroll starts from the new ad.
        maintitle = title[higherbid];
        mainbody = body[higherbid];
        mainlink = link[higherbid];
        mainurl = turl[higherbid];
        scroll = 0;
    }

    public Texture2D maintexture;
    public Texture2D sectexture;

    public virtual void OnGUI()
    {

        //top banner
        if (qty > 0)
        {

            // The background extends 50 pixels past each side of the screen.
            GUI.DrawTexture(new Rect(-50, Screen.height - 60, Screen.width + 100, 60), backAd);

            //First Ad
            //Title
            GUI.Label(new Rect(20 + scroll, Screen.height - 56, Screen.width - 40, 20), maintitle, boldStyle);
            //Description
            GUI.Label(new Rect(20 + scroll, Screen.height - 38, Screen.width - 40, 16), mainbody, bodyStyle);
            //URL
            if (GUI.Button(new Rect((Screen.width / 2) - 150 + scroll, Screen.height - 20, 300, 20), mainurl, titleStyle) && !String.IsNullOrEmpty(mainlink) && IsWebLink(mainlink))
                Application.OpenURL(mainlink);

            //Second Ad
            //Title
            GUI.Label(new Rect(20 + Screen.width + scroll, Screen.height - 56, Screen.width - 40, 20), title[higherbid], boldStyle);
            //Description
            GUI.Label(new Rect(20 + Screen.width + scroll, Screen.height - 38, Screen.width - 40, 20), body[higherbid], bodyStyle);
            //URL
            if (GUI.Button(new Rect((Screen.width / 2) - 150 + Screen.width + scroll, Screen.height - 20, 300, 20), turl[higherbid], titleStyle) && IsWebLink(link[higherbid]))
                Application.OpenURL(link[higherbid]);
        }

    }

    private static bool IsWebLink(string url)
    {
        Uri uri;
        return !String.IsNullOrEmpty(url)
            && Uri.TryCreate(url, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>
    /// An int key indexes a list, and any other key is looked up as a dictionary key.
    /// </summary>
    private static object Node(object parent, object key)
    {
        if (key is int)
            return ((IList)parent)[(int)key];
        return ((IDictionary)parent)[key];
    }

    private static string Text(object listing, string field)
    {
        // Reads the "_text" entry of the first child named field within the listing.
        return (string)Node(Node(Node(listing, field), 0), "_text");
    }

    public virtual IEnumerator RetrieveAds()
    {
        // The integer Random.Range excludes its maximum, so the index covers 0 to Length-1.
        keyword = keywords[UnityEngine.Random.Range(0, keywords.Length)];
        // The keyword is URL-encoded, so spaces or '&' in it stay part of the Terms value.
        WWW www = new WWW("http://clickforensics.localpages.com/xml.php?affiliate=YOUR_AFFILIATE_ID&subid=1234&Terms=" + WWW.EscapeURL(keyword) + "&IP=" + myPubIP + "&rpp=5&ua=Safari");
        yield return www;
        if (www.error == null)
        {
            XMLParser xmlParser = new XMLParser();
            Hashtable data = xmlParser.Parse(www.text);
            // Listings are read from dsxout[0].results[0].listing.
            object results = Node(Node(data["dsxout"], 0), "results");
            // listings is null when results is missing or holds no listing, and the condition below
            // checks it first, so Count is never read on null.
            IList listings = results != null ? (IList)Node(Node(results, 0), "listing") : null;
            if (results != null && listings != null && listings.Count > 0)
            {
                qty = listings.Count;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                bid = new float[qty];
                turl = new string[qty];
                img = new string[qty];
                // hb starts at 0 and the comparison is strict, so ties keep the earlier listing.
                // For example, bids 0.2, 0.5, 0.5 give higherbid 1, and all-zero bids leave it at
                // 0.
                float hb = 0;
                higherbid = 0;
                for (int i = 0; i < qty; i++)
                {
                    object listing = listings[i];
                    title[i] = WWW.UnEscapeURL(Text(listing, "title")).Replace("&amp;", "&");
                    body[i] = WWW.UnEscapeURL(Text(listing, "description")).Replace("&amp;", "&");
                    // Unlike the text fields, the redirect link is not URL-unescaped; only "&amp;"
                    // is replaced.
                    link[i] = Text(listing, "redirect").Replace("&amp;", "&");
                    bid[i] = (float)UnityBuiltins.parseFloat(Text(listing, "bid"));
                    turl[i] = WWW.UnEscapeURL(Text(listing, "url")).Replace("&amp;", "&");
                    turl[i] = turl[i].Replace(" ", "_");
                    img[i] = Text(listing, "img").Replace("&amp;", "&");
                    if (bid[i] > hb)
                    {
                        hb = bid[i];
                        higherbid = i;
                    }
                }
            }
            else
            {
                // A parsed response with no listings falls back to a single house ad. A failed
                // request instead keeps the arrays from the previous fetch.
                qty = 1;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                bid = new float[qty];
                turl = new string[qty];
                img = new string[qty];
                higherbid = 0;
                title[0] = "Play More Games";
                body[0] = "Visit quabeTix's website and select from our catalog.";
                link[0] = "http://www.quabetix.example/Games/";
                turl[0] = "www.quabetix.example";
                img[0] = "http://www.quabetix.example/images/quabeTixBanner.png";
            }
        }
    }
}
