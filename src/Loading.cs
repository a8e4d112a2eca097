/*
 * Runs the boot screen: a timed three-step dots animation between a fade-in and a fade-out, after
 * which the "1-Menu" scene loads. Alongside it, a separate coroutine posts a description of the
 * device's hardware and stores the identity the server returns. Awake caches the dots sprite that
 * Load animates, and Start launches both coroutines, which share no state.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Loading : MonoBehaviour {

	tk2dSprite dots;
	
	void Awake() {
		// Absolute scene path; if the object is missing, Find returns null and GetComponent throws
		// here.
		this.dots = GameObject.Find("/Loading/LowerCenterAnchor/LoadingBoard/Dots").GetComponent<tk2dSprite>();
	}

	// Use this for initialization
	void Start () {
        DalrilinAnalytics.Log("Bootup");
		StartCoroutine(this.Load());
        // Runs on Dalrilin.instance rather than this component, so the request is not stopped
        // together with this object's coroutines.
        Dalrilin.instance.StartCoroutine(Loading.RequestIdentify());
	}

    IEnumerator Load() {
        // The first frame is set while the renderer is hidden, so the dots already show one dot
        // when they appear.
        this.dots.SetSprite("1Dots");
        this.dots.renderer.enabled = false;
        
        // Not awaited, so the fade-in runs alongside the first wait.
        StartCoroutine(Overlay.FadeIn(1f));
       

		// The three random waits add 1.5 to 4.5 seconds of dots before the fade-out; for example
		// 1.0 + 1.0 + 0.5 gives 2.5 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.75f, 2f));
        
        this.dots.renderer.enabled = true;
        
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        
        this.dots.SetSprite("2Dots");
       
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 1f));

        this.dots.SetSprite("3Dots");
   

        // Awaited, so the scene changes only after the fade-out has finished.
        yield return StartCoroutine(Overlay.FadeOut(1f));
        
		Application.LoadLevel("1-Menu");
	}

	public static IEnumerator RequestIdentify() {
		Debug.Log("RequestIdentify()");
		// Every value is sent as a string: booleans become "True" or "False" through ToString, and
		// numbers become their decimal text.
		DalrilinNet.Request req = new DalrilinNet.Request();
		req.Add("deviceModel", SystemInfo.deviceModel);
		req.Add("deviceName", SystemInfo.deviceName);
		req.Add("deviceType", SystemInfo.deviceType.ToString());
		req.Add("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
		req.Add("graphicsDeviceID", SystemInfo.graphicsDeviceID.ToString());
		req.Add("graphicsDeviceName", SystemInfo.graphicsDeviceName);
		req.Add("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
		req.Add("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID.ToString());
		req.Add("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
		req.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString());
		req.Add("graphicsPixelFillrate", SystemInfo.graphicsPixelFillrate.ToString());
		req.Add("graphicsShaderLevel", SystemInfo.graphicsShaderLevel.ToString());
		req.Add("operatingSystem", SystemInfo.operatingSystem);
		req.Add("processorCount", SystemInfo.processorCount.ToString());
		req.Add("processorType", SystemInfo.processorType);
		req.Add("supportedRenderTargetCount", SystemInfo.supportedRenderTargetCount.ToString());
		req.Add("supports3DTexture", SystemInfo.supports3DTextures.ToString());
		req.Add("supportsAccelerometer", SystemInfo.supportsAccelerometer.ToString());
		req.Add("supportsComputeShaders", SystemInfo.supportsComputeShaders.ToString());
		req.Add("supportsGyroscope", SystemInfo.supportsGyroscope.ToString());
		req.Add("supportsImageEffects", SystemInfo.supportsImageEffects.ToString());
		req.Add("supportsInstancing", SystemInfo.supportsInstancing.ToString());
		req.Add("supportsLocationService", SystemInfo.supportsLocationService.ToString());
		req.Add("supportsRenderTextures", SystemInfo.supportsRenderTextures.ToString());
		req.Add("supportsShadows", SystemInfo.supportsShadows.ToString());
		req.Add("supportsVertexPrograms", SystemInfo.supportsVertexPrograms.ToString());
		req.Add("supportsVibration", SystemInfo.supportsVibration.ToString());
		req.Add("systemMemorySize", SystemInfo.systemMemorySize.ToString());
		// Yields until the post to "identify" completes, so error and xml are read only
		// afterwards.
		yield return req.Post("identify");
		if(req.error != null) {
			Debug.Log("RequestIdentify(): Error: " + req.error);
		}
		else {
			Debug.Log("RequestIdentify(): OK.");
			// The reply must hold id and username child elements, because the XmlElement indexer
			// gives null for an absent child.
			XmlElement xml = req.xml;
			DalrilinPrefs.S["DalrilinID"] = xml["id"].InnerText;
			DalrilinPrefs.S["DalrilinName"] = xml["username"].InnerText;
			// Set true each time a name is received from the server.
			DalrilinPrefs.B["DalrilinNameSync", false] = true;
		}
	}
}
