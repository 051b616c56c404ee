/*
 * Waits for a shared ready flag, then, only while GUIAbout.unlocked is false and GUIAbout.koins is
 * below 1, downloads a provider name and switches on the matching ad object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdController : MonoBehaviour {
    string provider = "";
    public GameObject oneriot;
    public GameObject localpages;
    public GameObject clicksor;
    
    public IEnumerator Start () {
        while(!PlayIntroSound.allchecks){
            yield return null;
        }        
        
        if(!GUIAbout.unlocked&&GUIAbout.koins<1){
            WWW wwwprovider = new WWW("http://www.pinball-games.example/MacPinball/Provider.txt"); 
            yield return wwwprovider;
            // A failed download leaves provider empty, so no object is switched on.
            if (string.IsNullOrEmpty(wwwprovider.error))
                provider = wwwprovider.text;
            if(provider=="OneRiot")    
                oneriot.active=true;
            if(provider=="LocalPages")    
                localpages.active=true;
            if(provider=="Clicksor")    
                clicksor.active=true;
        }        
    }
    
    public void Main () {}
}
