/*
 * Checks at startup that the app is running from a validly signed store receipt, and quits if any
 * check fails. Start is a coroutine that checks the OS version and reads the receipt next to the
 * app bundle. It then verifies the receipt's PKCS#7 signature and signer, and pulls four fields
 * from the receipt content. It compares the bundle id and version against Info.plist, then
 * compares a SHA-1 of the en0 MAC address, opaque value and bundle id bytes with the receipt's
 * hash. PlistEntries and Slice walk the parsed plist tree through runtime lookups, and most
 * failures go through DelayedQuit.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Xml;
using System.Collections;
using System.IO;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Validator : MonoBehaviour{
	public virtual IEnumerator  Start (){
		GUIText infoText = (GUIText)((Component)this).gameObject.GetComponent(typeof(GUIText));
		string[] osParts = SystemInfo.operatingSystem.Split(new char[]{' '});
		// The last space-separated token is taken as the version, e.g. "Mac OS X 10.6.8" gives
		// "10.6.8".
		string osVersion = osParts[checked((int)(osParts.Length - 1))];
		string[] versionParts = osVersion.Split(new char[]{'.'});
		// Expects at least three dot-separated parts: 10.6.8 gives 100000 + 600 + 8 = 100608.
		float osVersionNumber = UnityBuiltins.parseFloat(versionParts[0]) * 10000f + UnityBuiltins.parseFloat(versionParts[1]) * 100f + UnityBuiltins.parseFloat(versionParts[2]);
		// By the same formula, 100606 is version 10.6.6.
		if(!(osVersionNumber >= 100606f)){
			Application.Quit();
			yield break;
		}
		string receiptPath = @Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/Contents/_MASReceipt/receipt";
		string[] pathParts = receiptPath.Split(new char[]{'/'});
		// Keeps the path from its fourth-to-last component onward, e.g.
		// "X/Contents/_MASReceipt/receipt", so File.Exists checks a path relative to the working
		// directory.
		string filePath = receiptPath.Substring(receiptPath.LastIndexOf(pathParts[checked((int)(pathParts.Length - 4))]));
		if(!System.IO.File.Exists(filePath)){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		WWW loader = new WWW(@"file://" + receiptPath);
		// Yielding the WWW suspends the coroutine until the file has loaded.
		yield return loader;
		if(loader.error != null){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		byte[] receiptBytes = loader.bytes;
		SignedCms signedReceipt = new SignedCms();
		try{
			signedReceipt.Decode(receiptBytes); // Decode the receipt data from PKCS#7 format
		}catch(Exception){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		try{
			// Passing false makes the check validate the signer certificates as well as the
			// signature.
			signedReceipt.CheckSignature(false); // Check the PKCS#7 signature within the receipt
		}catch(Exception){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		// Only the first signer is inspected, and the cast assumes an issuer-and-serial
		// identifier.
		string issuerName = ((X509IssuerSerial)signedReceipt.SignerInfos[0].SignerIdentifier.Value).IssuerName;
		if(!issuerName.Contains("Apple Inc")){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		// Extract the receipt attributes data from the signed CMS message
		byte[] receiptContent = signedReceipt.ContentInfo.Content;
		string receiptBundleId = string.Empty;
		string receiptBundleVersion = string.Empty;
		byte[] bundleIdBytes = null;
		byte[] opaqueValue = null;
		byte[] expectedHash = null;
		int fieldCount = 0;
		int position = 0;
		// Loop through the content bytes, looking for ASN.1 sequences that contain the receipt attributes
		
		for(; (fieldCount < 4) && (position < receiptContent.Length); position++){
			// 0x30 is the ASN.1 SEQUENCE tag, and the byte four ahead is read as the field type: 2
			// is the bundle id, 3 the version, 4 the opaque value and 5 the hash.
			if(receiptContent[position] == 0x30){
				if(receiptContent[position + 4] == 0x02 || receiptContent[position + 4] == 0x03 || receiptContent[position + 4] == 0x04 || receiptContent[position + 4] == 0x05){
					position = (position + 4);
					UTF8Encoding utf8 = new UTF8Encoding();
					if(receiptContent[position] == 0x02){
						position = (position + 5);
						// The length is a single byte, so a field holds at most 255 bytes.
						byte fieldLength = receiptContent[position];
						bundleIdBytes = new byte[checked((int)fieldLength)];
						// The body advances position before each copy, so copying starts at the
						// byte after the length.
						for(int index = 0; index < fieldLength; bundleIdBytes[index] = receiptContent[position], index = (index + 1))
							position = (position + 1);
						// Drops the first two bytes before decoding. The undropped bytes in
						// bundleIdBytes are the ones hashed later.
						byte[] bundleIdValue = new byte[checked((int)(fieldLength - 2))];
						for(int index = 0; index < (fieldLength - 2); index++)
							bundleIdValue[index] = bundleIdBytes[(int)(index + 2)];
						receiptBundleId = utf8.GetString(bundleIdValue);
						fieldCount = (fieldCount + 1);
					}
					if( receiptContent[position] == 0x03 ){
						// The version field skips seven bytes rather than five and is decoded
						// whole.
						position = (position + 7);
						byte fieldLength = receiptContent[position];
						byte[] versionValue = new byte[checked((int)fieldLength)];
						for(int index = 0; index < fieldLength; versionValue[index] = receiptContent[position], index = (index + 1))
							position = (position + 1);
						receiptBundleVersion = utf8.GetString(versionValue);
						fieldCount = (fieldCount + 1);
					}
					if( receiptContent[position] == 0x04 ){
						position = (position + 5);
						byte fieldLength = receiptContent[position];
						opaqueValue = new byte[checked((int)fieldLength)];
						for(int index = 0; index < fieldLength; opaqueValue[index] = receiptContent[position], index = (index + 1))
							position = (position + 1);
						fieldCount = (fieldCount + 1);
					}
					if( receiptContent[position] == 0x05 ){
						position = (position + 5);
						byte fieldLength = receiptContent[position];
						expectedHash = new byte[checked((int)fieldLength)];
						for(int index = 0; index < fieldLength; expectedHash[index] = receiptContent[position], index = (index + 1))
							position = (position + 1);
						fieldCount = (fieldCount + 1);
					}
				}else{
					// Skips an unmatched sequence: at position 10 with length byte 8 this gives
					// 19, and the loop step makes it 20, just past that element.
					position = (position + receiptContent[position + 1] + 1);
				}
			}
		}

		//Get the Info.plist data from the bundle
		string plistBundleId = null;
		string plistVersion = null;
		receiptPath = @Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/Contents/Info.plist";
		pathParts = receiptPath.Split(new char[]{'/'});
		// Keeps the last three components, e.g. "X/Contents/Info.plist".
		filePath = receiptPath.Substring(receiptPath.LastIndexOf(pathParts[checked((int)(pathParts.Length - 3))]));
		
		if(!System.IO.File.Exists(filePath)){
			// Failures reading Info.plist show a message and wait one second before quitting.
			infoText.text = "Error. Info.plist file not found";
			yield return new WaitForSeconds(1);
			Application.Quit();
			yield break;
		}
		loader = new WWW(@"file://" + receiptPath);
		yield return loader;
		if(loader.error != null){
			infoText.text = "Error. Error reading Info.plist file";
			yield return new WaitForSeconds(1);
			Application.Quit();
			yield break;
		}
		string plistText = loader.text;
		XMLParser plistParser = new XMLParser();
		Hash plistTree = plistParser.Parse(plistText);
		
		// The i-th key is paired with the i-th string entry.
		for(position = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", position, UnityRuntimeServices.GetProperty(PlistEntries(plistTree, "key"), "length"))); position++){
			if(RuntimeServices.EqualityOperator(Slice(Slice(PlistEntries(plistTree, "key"), position), "_text"), "CFBundleIdentifier"))
				plistBundleId = (string)RuntimeServices.Coerce(Slice(Slice(PlistEntries(plistTree, "string"), position), "_text"), typeof(string));
			if(RuntimeServices.EqualityOperator(Slice(Slice(PlistEntries(plistTree, "key"), position), "_text"), "CFBundleShortVersionString"))
				plistVersion = (string)RuntimeServices.Coerce(Slice(Slice(PlistEntries(plistTree, "string"), position), "_text"), typeof(string));
		}
		// A key missing from the plist leaves null, which never equals the receipt's string, so
		// the check fails.
		if(plistBundleId != receiptBundleId){
			StartCoroutine(DelayedQuit());
			yield break;
		}else if(plistVersion != receiptBundleVersion){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		
		//Compute SHA-1 hash for validating
		byte[] macAddress = getMacAddress(); //macAddress is returned in a byte array
		// Hash input order is 6 MAC bytes, then the opaque value, then the full bundle id bytes.
		byte[] hashInput = new byte[macAddress.Length + opaqueValue.Length + bundleIdBytes.Length];
		macAddress.CopyTo(hashInput, 0);
		opaqueValue.CopyTo(hashInput, macAddress.Length);
		bundleIdBytes.CopyTo(hashInput, macAddress.Length + opaqueValue.Length);
		SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
		byte[] computedHash = sha1.ComputeHash(hashInput);
		if(!RuntimeServices.EqualityOperator(expectedHash, computedHash)){
			StartCoroutine(DelayedQuit());
			yield break;
		}
		Resolution[] resolutions = Screen.resolutions;
		// A zero screen size falls back to a 400x600 window.
		if (Screen.width == 0 || Screen.height == 0)
			Screen.SetResolution (400, 600, false);
		yield return null;
	}

	private static object PlistEntries (Hash plistTree, string name){
		// Resolves plist[0].dict[0][name].
		return Slice(Slice(Slice(Slice(plistTree["plist"], 0), "dict"), 0), name);
	}

	private static object Slice (object node, object key){
		// Indexes node by key through runtime dispatch, whatever the node's type.
		return RuntimeServices.GetSlice(node, string.Empty, new object[]{key});
	}

	public virtual IEnumerator  DelayedQuit (){
		((Component)this).gameObject.SendMessage("ExitMe", 173);
		yield return null;
		Application.Quit();
	}
	
	public virtual byte[] getMacAddress (){
		string output = Shell.shell("/sbin/ifconfig", "en0");
		// Takes the 17 characters after "ether ", the form "aa:bb:cc:dd:ee:ff" (6 pairs plus 5
		// colons).
		output = output.Substring(checked((int)(output.IndexOf("ether") + 6)), 17);
		string[] addressStr = output.Split(new char[]{':'});
		byte[] macAddress = new byte[6];
		for(int a = 0; a < 6; a = (a + 1)){
			// Each pair is read as hex, e.g. "1a" gives 26.
			int b = int.Parse(addressStr[a], System.Globalization.NumberStyles.AllowHexSpecifier);
			macAddress[a] = checked((byte)(b & 255));
		}
		return macAddress;
	}
}
