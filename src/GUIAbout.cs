/*
 * Draws an about and registration screen with Unity's immediate-mode GUI and tracks whether the
 * game is unlocked by a license, a subscription or a balance of game coins. When the game is
 * locked, OnGUI shows email and key-code fields and derives the three accepted key codes from the
 * email with generatePassword. On a match it either stores the credentials in the widget's
 * preferences or reads the machine address and starts the checkRegister coroutine. checkRegister
 * posts the key to one of three server scripts, parses the reply and sets the static unlocked,
 * koins and expiration values and messageString, which OnGUI reads on later frames. theplatform
 * must be set before getMacAddress runs, and OnGUI sets it just before that call.
 */
using UnityEngine;

[System.Serializable]
public partial class GUIAbout : MonoBehaviour {
    /// <summary>
    /// Text bound to the email field; it starts as the placeholder "Email" and is trimmed and
    /// stripped of spaces and newlines when Unlock is pressed.
    /// </summary>
    public string emailString = "Email";
    /// <summary>
    /// Text bound to the key-code field; the Unlock button is drawn only while this is non-empty,
    /// so clearing it hides the button.
    /// </summary>
    public string keycodeString = "Key Code";
    /// <summary>
    /// Status or error text drawn above the form at height/2 - 190; OnGUI, checkRegister and the
    /// registration coroutines each overwrite it.
    /// </summary>
    public string messageString = string.Empty;
    public GUIStyle CustomTextBox;
    public GUIStyle CustomText;
    public GUIStyle TitleText;
    public Texture2D Title;
    public MovieTexture VideoLogo;
    /// <summary>
    /// Static, so every instance shares it; true means a license or subscription was accepted, and
    /// together with koins it decides which branch OnGUI draws.
    /// </summary>
    public static bool unlocked;
    public static object macappstore;
    /// <summary>
    /// Set by the platform chain in OnGUI only when Unlock passes the length check; on platforms
    /// the chain does not list it keeps its previous value, which may be null.
    /// </summary>
    public static object theplatform;
    /// <summary>
    /// Filled by getMacAddress before checkRegister starts; server replies are compared with it to
    /// tell whether the key is bound to this machine.
    /// </summary>
    public static object themacaddress;
    /// <summary>
    /// Coin balance from the pay-per-play server; any value above 0 makes OnGUI show the unlocked
    /// view even while unlocked is false.
    /// </summary>
    public static int koins = 0;
    public static object coincharged;
    /// <summary>
    /// About text chosen by OnGUI each pass and drawn near the bottom of every layout.
    /// </summary>
    public object theabouttext;
    /// <summary>
    /// Vertical lift of the about text in pixels: 0 when unlocked, 10 in the widget preview, 30 on
    /// the purchase form; the text's top is height/2 + 40 - textposition, e.g. 340 - 30 = 310 on a
    /// 600-pixel screen.
    /// </summary>
    public object textposition;
    /// <summary>
    /// Latest server reply field, "Error" after a failed request, or null if no usable text
    /// arrived; checkRegister and the three registration coroutines all write it.
    /// </summary>
    public object theresult;
    /// <summary>
    /// Set when R is pressed in the dashboard widget, which swaps the preview layout for the
    /// registration form; nothing in this class sets it back to false.
    /// </summary>
    public bool RegisterWidget;
    public GUISkin skinrest;
    public static string AsciiChars = "                                 ! #$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[ ]^_`abcdefghijklmnopqrstuvwxyz{|}~ ";
	/// <summary>
	/// Form-post targets used by checkRegister: themaddress for license keys, thepaddress for
	/// pay-per-play keys and thesaddress for subscription keys.
	/// </summary>
	public static string themaddress = "http://www.quabetix.example/pppelmfhustyeurmnv/SQLCheck.php";
    public static string thepaddress = "http://www.quabetix.example/pppelmfhustyeurmnv/PPPCheck.php";
    public static string theppaddress = "http://www.quabetix.example/pppelmfhustyeurmnv/PPPSubs.php";
    public static string thesaddress = "http://www.quabetix.example/pppelmfhustyeurmnv/MSSCheck.php";
    /// <summary>
    /// Stays empty until a subscription reply supplies a date; OnGUI shows the expiry label only
    /// when this is non-empty, unlocked is true and koins is 0.
    /// </summary>
    public static string expiration = string.Empty;
    /// <summary>
    /// Cmd+L clears both unlock states in memory. GetKeyDown is true only on the frame L goes down,
    /// so Cmd must already be held; PlayerPrefs are left untouched.
    /// </summary>
    public virtual void Update() {
        if (UnityEngine.Input.GetKeyDown("l")) {
            if (UnityEngine.Input.GetKey("left cmd") || UnityEngine.Input.GetKey("right cmd")) {
                unlocked = false;
                koins = 0;
            }
        }
    }
    
    /// <summary>
    /// Shows the received string in the message label above the form; emailString is not changed.
    /// </summary>
    public virtual void _PasteEmailCallback(string pref_string) {
        messageString = pref_string;
    }
    
    /// <summary>
    /// Unity calls OnGUI several times per frame (layout and repaint events), so every control here
    /// is rebuilt and every status value is re-read on each call.
    /// </summary>
    public virtual void OnGUI() {
        // The skin is assigned first so that every control drawn below uses it.
        UnityEngine.GUI.skin = skinrest;
        // R turns on the registration form only in the dashboard widget; other platforms show the
        // form whenever the game is locked.
        if (UnityEngine.Input.GetKeyDown("r") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXDashboardPlayer) {
            RegisterWidget = true;
        }
        // The unlocked view is used when either a license or subscription is active or coins
        // remain; otherwise the locked branch below runs.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(unlocked) || koins > 0) {
            // A 512x512 box for the logo movie, centred horizontally with its top 200 pixels above
            // the screen's middle; the locked widget preview reuses the same rectangle.
            UnityEngine.GUI.Box(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 256), (float)(UnityEngine.Screen.height / 2 - 200), 512.0f, 512.0f), VideoLogo);
            VideoLogo.loop = true;
            // Runs on every OnGUI call while this view is visible, so Play is called repeatedly on
            // a movie that is already playing.
            VideoLogo.Play();
            textposition = 0;
            // The coin count is shown only in coin mode; a subscription leaves koins at 0 and
            // falls through to the expiry label instead.
            if (koins > 0) {
                UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 40), 32.0f, 350.0f, 50.0f), Boo.Lang.Runtime.RuntimeServices.op_Addition(koins, " game coins"));
            }
            if (koins == 0 && Boo.Lang.Runtime.RuntimeServices.ToBool(unlocked) && expiration != string.Empty) {
                UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 100), 32.0f, 350.0f, 50.0f), Boo.Lang.Runtime.RuntimeServices.op_Addition("Subscription expires on ", expiration));
            }
            theabouttext = "Thank you for supporting our developing efforts.";
        }
        else {
            // The widget shows a read-only preview with a download link until R sets
            // RegisterWidget; every other locked case falls to the form below.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXDashboardPlayer && !RegisterWidget) {
                UnityEngine.GUI.Box(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 256), (float)(UnityEngine.Screen.height / 2 - 200), 512.0f, 512.0f), VideoLogo);
                VideoLogo.loop = true;
                VideoLogo.Play();
                textposition = 10;
                theabouttext = "If you enjoy this widget preview, we recommend to download the full game application with more features to explore.";
                if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 30), 70.0f, 30.0f), "Download")) {
                    UnityEngine.Application.OpenURL("http://www.quabetix.example/MacPinball/downloads/MacOSX/MacPinball.zip");
                }
            }
            else {
                // Locked form: two labelled text fields and the message label, with the Unlock
                // button added only once a key code has been typed.
                UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 155), (float)(UnityEngine.Screen.height / 2 - 150), 100.0f, 30.0f), "Email", CustomText);
                // The control names let focus be set to these fields by name.
                UnityEngine.GUI.SetNextControlName("email");
                emailString = UnityEngine.GUI.TextField(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 155), (float)(UnityEngine.Screen.height / 2 - 130), 310.0f, 30.0f), emailString);
                UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 155), (float)(UnityEngine.Screen.height / 2 - 80), 100.0f, 30.0f), "Key Code", CustomText);
                UnityEngine.GUI.SetNextControlName("keycode");
                keycodeString = UnityEngine.GUI.TextField(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 155), (float)(UnityEngine.Screen.height / 2 - 60), 310.0f, 30.0f), keycodeString);
                UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 155), (float)(UnityEngine.Screen.height / 2 - 190), 350.0f, 50.0f), messageString);
                if (keycodeString != string.Empty) {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 - 20), 70.0f, 30.0f), "Unlock")) {
                        emailString = emailString.Trim();
                        emailString = emailString.Replace(" ", string.Empty);
                        emailString = emailString.Replace("\n", string.Empty);
                        keycodeString = keycodeString.Trim();
                        keycodeString = keycodeString.Replace(" ", string.Empty);
                        keycodeString = keycodeString.Replace("\n", string.Empty);
                        // Minimum lengths of 6 for the email and 30 for the key code; a
                        // 32-character MD5 hex code passes, and anything shorter is rejected
                        // before any hashing or network call.
                        if (emailString.Length < 6 || keycodeString.Length < 30) {
                            messageString = "Please fill in each field with a valid email address and key code.";
                        }
                        else {
                            // Independent ifs map the running platform to the label sent to the
                            // server and tested by getMacAddress; at most one of them matches.
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) {
                                theplatform = "Mac OS X - Editor";
                            }
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer) {
                                theplatform = "Mac OS X - Web";
                            }
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer) {
                                theplatform = "Mac OS X";
                            }
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXDashboardPlayer) {
                                theplatform = "Mac OS X - Widget";
                            }
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer) {
                                theplatform = "Windows";
                            }
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer) {
                                theplatform = "Windows - Web";
                            }
                            // The three codes this email can unlock: subscription, full license
                            // and pay-per-play. The key is accepted if it equals any one of them,
                            // and checkRegister later decides which kind it is.
                            string tempg = generatePassword(emailString, "Subscription");
                            string tempm = generatePassword(emailString, "MacPinball");
                            string tempp = generatePassword(emailString, "PayPerPlay");
                            string tempk = tempm;
                            // A mismatch with all three codes shows the error and clears unlocked;
                            // koins is left as it is.
                            if (tempk != keycodeString && tempp != keycodeString && tempg != keycodeString) {
                                messageString = "Invalid Email or Key Code. Please check and try again.";
                                unlocked = false;
                            }
                            else {
                                // The widget unlocks locally with no server call and saves the
                                // credentials through the host page's widget.setPreferenceForKey
                                // instead of PlayerPrefs.
                                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theplatform, "Mac OS X - Widget")) {
                                    unlocked = true;
                                    UnityEngine.Application.ExternalCall("widget.setPreferenceForKey", emailString, "Email");
                                    UnityEngine.Application.ExternalCall("widget.setPreferenceForKey", keycodeString, "KeyCode");
                                }
                                else {
                                    // The address has to be read before the coroutine starts,
                                    // because checkRegister compares server replies with it. The
                                    // coroutine runs over later frames, so the outcome shows up on
                                    // a later OnGUI call.
                                    themacaddress = getMacAddress();
                                    StartCoroutine_Auto(checkRegister());
                                }
                            }
                        }
                    }
                }
                textposition = 30;
                theabouttext = "If you enjoy this game and want to unlock the unlimited version, please support our efforts by purchasing a license, some game coins or a monthly subscription service.";
                if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 30), 70.0f, 30.0f), "Buy Now")) {
                    UnityEngine.Application.OpenURL("http://www.quabetix.example/MacPinball/index.html");
                }
            }
        }
        // The title carries a preview suffix under the same condition that selects the widget
        // preview layout above.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXDashboardPlayer && !RegisterWidget) {
            UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 200), 50.0f, 400.0f, 40.0f), "MacPinball Preview", TitleText);
        }
        else {
            UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 200), 50.0f, 400.0f, 40.0f), "MacPinball", TitleText);
        }
        // The version string comes from PlayIntroSound.gameversion.
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 40), 80.0f, 200.0f, 40.0f), Boo.Lang.Runtime.RuntimeServices.op_Addition("Version ", PlayIntroSound.gameversion), CustomText);
        // textposition is object-typed, so it is converted to an int before being subtracted from
        // the y coordinate.
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 40 - System.Convert.ToInt32(textposition)), 255.0f, 300.0f), System.Convert.ToString(theabouttext), CustomText);
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 80), 255.0f, 20.0f), "Write any comments to info@quabetix.example.", CustomText);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 70), 70.0f, 30.0f), "Email")) {
            UnityEngine.Application.OpenURL("mailto:info@quabetix.example");
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 120), 255.0f, 20.0f), "Find more games and information.", CustomText);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 110), 70.0f, 30.0f), "Website")) {
            UnityEngine.Application.OpenURL("http://www.quabetix.example/");
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 160), 255.0f, 20.0f), "Read the Software License Agreement.", CustomText);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 150), 70.0f, 30.0f), "SLA")) {
            UnityEngine.Application.OpenURL("http://www.quabetix.example/License/License.html");
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 200), 255.0f, 20.0f), "Know how to get product support.", CustomText);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 190), 70.0f, 30.0f), "Support")) {
            UnityEngine.Application.OpenURL("http://www.quabetix.example/Support/index.html");
        }
        // The Blog row appears only for license or subscription unlocks; coins alone do not show
        // it.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(unlocked)) {
            UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 170), (float)(UnityEngine.Screen.height / 2 + 240), 255.0f, 20.0f), "Check what's new in this version.", CustomText);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 + 105), (float)(UnityEngine.Screen.height / 2 + 230), 70.0f, 30.0f), "Blog")) {
                UnityEngine.Application.OpenURL("http://www.quabetix.example/Blog/index.html");
            }
        }
    }
    
    /// <summary>
    /// Registers this machine for a license key by posting id, game name, OS label, key and MAC
    /// address. OS and MAC are object-typed, so AddField is resolved at runtime through Invoke. It
    /// writes the reply text or "Error" into the shared theresult.
    /// </summary>
    public virtual System.Collections.IEnumerator gameRegistration() {
        UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
        myform.AddField("id", "null");
        myform.AddField("Game", "MacPinball");
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"OS", theplatform});
        myform.AddField("Key", keycodeString);
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"MAC", themacaddress});
        UnityEngine.WWW registration_post = new UnityEngine.WWW("http://www.quabetix.example/pppelmfhustyeurmnv/SQLMod.php", myform);
        // Suspends the coroutine until the request finishes; error and text are read only after
        // that.
        yield return registration_post;
        if (!string.IsNullOrEmpty(registration_post.error)) {
            messageString = "You need to be connected to the Internet to register your Game.";
            theresult = "Error";
        }
        else {
            theresult = registration_post.text;
        }
    }
    
    /// <summary>
    /// Same sequence as gameRegistration for a pay-per-play key, but it posts no game field and
    /// uses its own script and error message.
    /// </summary>
    public virtual System.Collections.IEnumerator PPPRegistration() {
        UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
        myform.AddField("id", "null");
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"OS", theplatform});
        myform.AddField("Key", keycodeString);
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"MAC", themacaddress});
        UnityEngine.WWW registration_post = new UnityEngine.WWW("http://www.quabetix.example/pppelmfhustyeurmnv/PPPMod.php", myform);
        yield return registration_post;
        if (!string.IsNullOrEmpty(registration_post.error)) {
            messageString = "You need to be connected to the Internet to finish the registration.";
            theresult = "Error";
        }
        else {
            theresult = registration_post.text;
        }
    }
    
    /// <summary>
    /// Same as PPPRegistration, for a subscription key, posted to its own script.
    /// </summary>
    public virtual System.Collections.IEnumerator MSSRegistration() {
        UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
        myform.AddField("id", "null");
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"OS", theplatform});
        myform.AddField("Key", keycodeString);
        Boo.Lang.Runtime.RuntimeServices.Invoke(myform, "AddField", new System.Object[] {"MAC", themacaddress});
        UnityEngine.WWW registration_post = new UnityEngine.WWW("http://www.quabetix.example/pppelmfhustyeurmnv/MSSMod.php", myform);
        yield return registration_post;
        if (!string.IsNullOrEmpty(registration_post.error)) {
            messageString = "You need to be connected to the Internet to finish the registration.";
            theresult = "Error";
        }
        else {
            theresult = registration_post.text;
        }
    }
    
    /// <summary>
    /// Finds out which product the key belongs to by comparing it with generatePassword results:
    /// subscription first, then pay-per-play, otherwise license. Each branch posts the key, tries
    /// once more after 2 seconds if theresult is still null, and then maps the reply to
    /// messageString, unlock state and saved PlayerPrefs credentials.
    /// </summary>
    public virtual System.Collections.IEnumerator checkRegister() {
        object lines;
        object tempdate = null;
        object validity = null;
        object lines2;
        object tempkoins = null;
        object lines3;
        // The expected code is recomputed from the current field values, which OnGUI has already
        // normalised.
        string substemp = generatePassword(emailString, "Subscription");
        if (substemp == keycodeString) {
            UnityEngine.WWWForm subsform = new UnityEngine.WWWForm();
            subsform.AddField("id", "null");
            subsform.AddField("Key", keycodeString);
            // Only id and key are posted for the status check; OS and MAC are sent later, by the
            // registration coroutines.
            UnityEngine.WWW macaddress_post = new UnityEngine.WWW(thesaddress, subsform);
            yield return macaddress_post;
            if (!string.IsNullOrEmpty(macaddress_post.error)) {
                messageString = "You need to be connected to the Internet to register your license.";
                theresult = "Error";
            }
            else {
                theresult = macaddress_post.text;
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                    // Parses the reply by deleting every "<br" and splitting on '>'. For
                    // "A<br>B<br>C<br>D" this gives ["A","B","C","D"], so theresult = "B",
                    // tempdate = "C" and validity = "D"; element 0 is discarded.
                    theresult = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Replace", new System.Object[] {"<br", string.Empty});
                    lines = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Split", new System.Object[] {'>'});
                    theresult = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines, string.Empty, new System.Object[] {1});
                    tempdate = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines, string.Empty, new System.Object[] {2});
                    validity = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines, string.Empty, new System.Object[] {3});
                }
            }
            // A null theresult means no reply text was read, so the request is retried once after
            // a 2-second wait and parsed the same way.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                yield return new UnityEngine.WaitForSeconds(2.0f);
                macaddress_post = new UnityEngine.WWW(thesaddress, subsform);
                yield return macaddress_post;
                if (!string.IsNullOrEmpty(macaddress_post.error)) {
                    messageString = "You need to be connected to the Internet to register your license.";
                    theresult = "Error";
                }
                else {
                    theresult = macaddress_post.text;
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                        theresult = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Replace", new System.Object[] {"<br", string.Empty});
                        lines2 = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Split", new System.Object[] {'>'});
                        theresult = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines2, string.Empty, new System.Object[] {1});
                        tempdate = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines2, string.Empty, new System.Object[] {2});
                        validity = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines2, string.Empty, new System.Object[] {3});
                    }
                }
            }
            // After the retry, null asks the user to try again, and an empty reply means the
            // server does not know the key.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                messageString = "Please wait one second and try again.";
            }
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                messageString = "This license is not registered as a previous purchase.";
            }
            // An expired subscription is reported and blocks both unlock paths below, whatever
            // theresult holds.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(validity, "EXPIRED")) {
                messageString = "This subscription has expired. Please visit www.quabetix.example to renew it.";
            }
            else {
                // "Unassigned" means the key is not yet bound to a machine: MSSRegistration binds
                // it to this machine, and the credentials and expiry date are stored.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                    StartCoroutine_Auto(MSSRegistration());
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error")) {
                        unlocked = true;
                        expiration = (string)tempdate;
                        UnityEngine.PlayerPrefs.SetString("Email", emailString);
                        UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                    }
                }
                // A reply equal to this machine's address means the key is already bound here, so
                // the game is unlocked and the credentials are saved again.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress)) {
                    unlocked = true;
                    expiration = (string)tempdate;
                    UnityEngine.PlayerPrefs.SetString("Email", emailString);
                    UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                }
            }
            // Any reply other than the handled values (error, null, this address, empty,
            // unassigned) is treated as a key bound to another machine.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                messageString = "There is another computer registered with these credentials.";
            }
        }
        else {
            // Pay-per-play branch: it is reached only when the key is not the subscription code.
            string kointemp = generatePassword(emailString, "PayPerPlay");
            if (kointemp == keycodeString) {
                // The balance is cleared before the query, so a failed or rejected check leaves no
                // coins from an earlier check.
                koins = 0;
                UnityEngine.WWWForm pppform = new UnityEngine.WWWForm();
                pppform.AddField("id", "null");
                pppform.AddField("Key", keycodeString);
                UnityEngine.WWW macaddress_post = new UnityEngine.WWW(thepaddress, pppform);
                yield return macaddress_post;
                if (!string.IsNullOrEmpty(macaddress_post.error)) {
                    messageString = "You need to be connected to the Internet to register your license.";
                    theresult = "Error";
                }
                else {
                    theresult = macaddress_post.text;
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                        theresult = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Replace", new System.Object[] {"<br", string.Empty});
                        lines2 = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Split", new System.Object[] {'>'});
                        theresult = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines2, string.Empty, new System.Object[] {1});
                        // Field 2 of the parsed reply is read as the integer coin balance; field 1
                        // is the binding status, as in the subscription branch.
                        tempkoins = UnityScript.Lang.UnityBuiltins.parseInt((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(lines2, string.Empty, new System.Object[] {2}));
                    }
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                    yield return new UnityEngine.WaitForSeconds(2.0f);
                    macaddress_post = new UnityEngine.WWW(thepaddress, pppform);
                    yield return macaddress_post;
                    if (!string.IsNullOrEmpty(macaddress_post.error)) {
                        messageString = "You need to be connected to the Internet to register your license.";
                        theresult = "Error";
                    }
                    else {
                        theresult = macaddress_post.text;
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                            theresult = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Replace", new System.Object[] {"<br", string.Empty});
                            lines3 = Boo.Lang.Runtime.RuntimeServices.Invoke(theresult, "Split", new System.Object[] {'>'});
                            theresult = Boo.Lang.Runtime.RuntimeServices.GetSlice(lines3, string.Empty, new System.Object[] {1});
                            tempkoins = UnityScript.Lang.UnityBuiltins.parseInt((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(lines3, string.Empty, new System.Object[] {2}));
                        }
                    }
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                    print(theresult);
                    messageString = "Please wait one second and try again.";
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                    messageString = "This license is not registered as a previous purchase.";
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                    StartCoroutine_Auto(PPPRegistration());
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error")) {
                        // Coin mode keeps unlocked false, so access depends only on koins being
                        // above 0 in OnGUI.
                        unlocked = false;
                        koins = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempkoins);
                        UnityEngine.PlayerPrefs.SetString("Email", emailString);
                        UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                        // A balance below 1 shows the purchase message and forces koins to 0,
                        // which keeps the game locked.
                        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", tempkoins, 1))) {
                            messageString = "Your game coins are finished. Please visit www.quabetix.example to purchase some more.";
                            koins = 0;
                        }
                    }
                }
                // Already bound to this machine: the balance is loaded and checked the same way as
                // for a new binding.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress)) {
                    unlocked = false;
                    koins = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempkoins);
                    UnityEngine.PlayerPrefs.SetString("Email", emailString);
                    UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", tempkoins, 1))) {
                        messageString = "Your game coins are finished. Please visit www.quabetix.example to purchase some more.";
                        koins = 0;
                    }
                }
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                    messageString = "There is another computer registered with these credentials.";
                }
            }
            else {
                // License branch: it posts the game name as well, and it uses the whole reply text
                // as theresult with no "<br" parsing, unlike the other two branches.
                UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
                myform.AddField("id", "null");
                myform.AddField("Game", "MacPinball");
                myform.AddField("Key", keycodeString);
                UnityEngine.WWW macaddress_post = new UnityEngine.WWW(themaddress, myform);
                yield return macaddress_post;
                if (!string.IsNullOrEmpty(macaddress_post.error)) {
                    messageString = "You need to be connected to the Internet to register your Game.";
                    theresult = "Error";
                }
                else {
                    theresult = macaddress_post.text;
                }
                // The same single retry after 2 seconds when no reply text was read.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                    yield return new UnityEngine.WaitForSeconds(2.0f);
                    macaddress_post = new UnityEngine.WWW(themaddress, myform);
                    yield return macaddress_post;
                    if (!string.IsNullOrEmpty(macaddress_post.error)) {
                        messageString = "You need to be connected to the Internet to register your Game.";
                        theresult = "Error";
                    }
                    else {
                        theresult = macaddress_post.text;
                    }
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null)) {
                    print(theresult);
                    messageString = "Please wait one second and try again.";
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty)) {
                    messageString = "This license is not registered as a previous purchase.";
                }
                // An unassigned license is bound to this machine through gameRegistration and
                // unlocks permanently, with no expiry or balance.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                    StartCoroutine_Auto(gameRegistration());
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error")) {
                        unlocked = true;
                        UnityEngine.PlayerPrefs.SetString("Email", emailString);
                        UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                    }
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress)) {
                    unlocked = true;
                    UnityEngine.PlayerPrefs.SetString("Email", emailString);
                    UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
                }
                // Same fallback as in the other branches, with license wording in the message.
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Error") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, themacaddress) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, string.Empty) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theresult, "Unassigned")) {
                    messageString = "There is another computer registered with this license.";
                }
            }
        }
    }
    
    /// <summary>
    /// The key code for an email (a string, or an object holding one) and a product ("Subscription",
    /// "MacPinball" or "PayPerPlay"): the lowercase MD5 hex of the email followed by the product.
    /// </summary>
    public static string generatePassword(object email, string product) {
        return Md5.Md5Sum(Boo.Lang.Runtime.RuntimeServices.op_Addition(email, product));
    }
    
    /// <summary>
    /// Reads one hardware address by running a system command and cutting 17 characters, the length
    /// of a colon-separated six-byte address, from its output. The choice of command depends on
    /// theplatform, so that must be set first.
    /// </summary>
    public static string getMacAddress() {
        string stringg;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theplatform, "Windows") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theplatform, "Windows - Web")) {
            // On Windows it takes the 17 characters that start 37 characters after the first
            // "Physical Address" in ipconfig /all, which is the first adapter listed.
            stringg = Shell.shell("ipconfig", "/all");
            stringg = stringg.Substring(stringg.IndexOf("Physical Address") + 37, 17);
        }
        else {
            // Elsewhere it reads interface en0 and skips the 6 characters of "ether" plus the
            // following space.
            stringg = Shell.shell("/sbin/ifconfig", "en0");
            stringg = stringg.Substring(stringg.IndexOf("ether") + 6, 17);
        }
        return stringg;
    }
    
    public virtual void Main() {
    }
}
