/*
 * Shows a scrolling text-ad bar in the bottom 60 pixels and keeps the main camera out of that
 * strip. Start fetches the public IP and keywords, then AdsScrollerLoop repeats every 20 seconds:
 * RetrieveAds refills the parallel arrays and picks the highest bid, and ActivateScroll slides
 * that ad in over the current one. Update drops the bar and restores the camera once
 * GUIAbout.unlocked is set or koins reach 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdTextClicksor : MonoBehaviour {
    string[] title;
    string[] body;
    string[] link;
    float[] bid;
    int qty;
    string[] keywords ;
    string keyword;	
    public GUIStyle titleStyle;	
    public GUIStyle bodyStyle;
    /// <summary>
    /// Index, not value, of the largest bid from the latest fetch; RetrieveAds tracks the value in
    /// a same-named local.
    /// </summary>
    int higherbid;
    bool heightset;
    public Texture2D backAd;
    string myPubIP;
    public string maintitle="";
    public string mainbody="";
    public string mainlink="";
    /// <summary>
    /// Horizontal pixel shift of both ad copies, running from 0 down to about -Screen.width.
    /// </summary>
    int scroll;
    
    public void Awake () {
        // Survives scene loads, so the bar and its fetch loop run across levels.
        DontDestroyOnLoad(this);
        heightset = false;
    }
    
    public IEnumerator Start () {
        WWW ww1 = new WWW("http://www.pinball-games.example/AdSupport/MyIP.php");
        yield return ww1;
        if (string.IsNullOrEmpty(ww1.error)){
            myPubIP = ww1.text;
            myPubIP = myPubIP.Replace(" ","");
        }
        WWW www = new WWW("http://www.pinball-games.example/AdSupport/KeywordsCS.txt");
        yield return www;
        if(string.IsNullOrEmpty(www.error)){
            keywords = www.text.Split("\n"[0]);
            keywords = new string[keywords.Length];
            keywords = www.text.Split("\n"[0]);
        }
        // Without the keyword list the fetch goes out with an empty keyword.
        else keywords = new string[] { "" };
        StartCoroutine(AdsScrollerLoop());
    }
    
    public void Update () {
        
        if(!GUIAbout.unlocked&&GUIAbout.koins<1){
            if(qty>0)
            if(Camera.main.pixelRect.height==Screen.height){
                int newheight = 60;
                Rect updatecam = Camera.main.pixelRect;
                updatecam.yMin = newheight;
                Camera.main.pixelRect = updatecam;
                
                newheight = Screen.height;
                updatecam = Camera.main.pixelRect;
                updatecam.yMax = newheight;
                Camera.main.pixelRect = updatecam;
            }
        }
        else{
            // Unlocked or paid: give the camera the whole screen back, then remove the bar for
            // good.
            int newheight = 0;
            Rect updatecam = Camera.main.pixelRect;
            updatecam.yMin = newheight;
            Camera.main.pixelRect = updatecam;
            
            newheight = Screen.height;
            updatecam = Camera.main.pixelRect;
            updatecam.yMax = newheight;
            Camera.main.pixelRect = updatecam;
            Destroy(this.gameObject);
        }
    }

    public IEnumerator AdsScrollerLoop () {
        while(true){
            // RetrieveAds is not awaited; the scroll starts 10 seconds later whatever the fetch
            // has done.
            StartCoroutine(RetrieveAds());
            yield return new WaitForSeconds (10);
            StartCoroutine(ActivateScroll());
            yield return new WaitForSeconds (10);
        }
    }

    public IEnumerator ActivateScroll () {					
        // About 1000 pixels per second: at 60 fps each frame moves 17 pixels, so an 800-wide
        // screen takes about 0.8 seconds.
        while(scroll>(0-Screen.width)){
            scroll -= Mathf.RoundToInt(Time.deltaTime*1000);
            yield return null;
        }
        // The incoming copy now sits where the main copy started, so promoting it and resetting
        // scroll leaves the picture unchanged.
        maintitle = title[higherbid];
        mainbody = body[higherbid];
        mainlink = link[higherbid];
        scroll = 0;
    }

    public void OnGUI () {
        if(qty>0){
            GUI.DrawTexture(new Rect(-50,Screen.height-60,Screen.width+100,60),this.backAd);
            if(GUI.Button(new Rect(Screen.width/2-150+scroll,Screen.height-56,300,20),this.maintitle, this.titleStyle)){
                if(!string.IsNullOrEmpty(mainlink))Application.OpenURL(mainlink);
            }
            GUI.Label(new Rect(20+scroll,Screen.height-38,Screen.width-40,40),mainbody,this.bodyStyle);
            // Incoming copy drawn one screen width to the right of the main one.
            if(GUI.Button(new Rect(Screen.width/2-150+Screen.width+scroll,Screen.height-56,300,20),title[higherbid], this.titleStyle))
                Application.OpenURL (link[higherbid]);
            GUI.Label(new Rect(20+Screen.width+scroll,Screen.height-38,Screen.width-40,40),body[higherbid],this.bodyStyle);
        }
    }

    public IEnumerator RetrieveAds () {		
        keyword = keywords[Random.Range(0, keywords.Length)];
        WWW www = new WWW("http://xml.clicksor.com/newServing/getAdAPI.php?tok=YOUR_CLICKSOR_TOKEN&btype=T&nid=1&pid=YOUR_PUBLISHER_ID&sid=YOUR_SITE_ID&zone=&ip="+myPubIP+"&keyword="+WWW.EscapeURL(keyword)+"&ref=http://www.pinball-games.example&ua=Unity&adu=0&size=3&spid=xxx&ttl=1");
        yield return www;					
        // A failed request changes nothing, so the previous ads keep showing.
        if(www.error== null){                    
            XMLParser parser = new XMLParser();
            Hashtable xml = parser.Parse(www.text);
            object results = ((IDictionary)((IList)xml["XML"])[0])["RESULTS"];
            // An empty RESULTS or no listings falls through to the single built-in ad.
            if(results!=null&&!"".Equals(results)&&Listing(results)!=null&&Listing(results).Count>0){
                IList listing = Listing(results);
                qty = listing.Count;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                bid = new float[qty];
                // Strict greater-than keeps the first of equal bids, and index 0 wins when no bid
                // is above zero.
                float higherbid = 0f;
                this.higherbid = 0;
                for (int f = 0; f < qty; f++) {
                    IDictionary item = (IDictionary)listing[f];
                    title[f]= WWW.UnEscapeURL(TextOf(item,"TITLE")).Replace("&amp;","&");
                    title[f] = title[f].Replace(" ","_");
                    body[f]= WWW.UnEscapeURL(TextOf(item,"DESCRIPTION")).Replace("&amp;","&");
                    link[f]= TextOf(item,"REDIRECT").Replace("&amp;","&");
                    // Invariant culture so a decimal point parses the same on every system locale.
                    bid[f]= float.Parse(TextOf(item,"BID"), System.Globalization.CultureInfo.InvariantCulture);
                    
                    if(bid[f]>higherbid){
                        higherbid = bid[f];
                        this.higherbid = f;
                    }
                    
                }
            }
            else{
                qty = 1;
                title = new string[qty];
                body = new string[qty];
                link = new string[qty];
                this.higherbid = 0;
                title[0]= "Play_More_Games";
                body[0]= "Visit quabeTix's website\nand select from our catalog.";
                link[0]= "http://www.pinball-games.example/Games/";
            }
        }
    }

    IList Listing (object results) {
        // LISTING list of the first RESULTS element, following the parser's nested table-and-list
        // layout.
        return (IList)((IDictionary)((IList)results)[0])["LISTING"];
    }

    string TextOf (IDictionary item, string tag) {
        return (string)((IDictionary)((IList)item[tag])[0])["_text"];
    }

    public void Main () {}
}
