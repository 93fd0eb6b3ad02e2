/*
 * Switches between the AR scene and a QR scanning scene. QRScanning disables the Vuforia behaviour
 * and loads QRScanning. StopScanning destroys this singleton's and ApplicationManager's objects,
 * then loads MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ZXing;
using ZXing.QrCode;
using UnityEngine.UI;
using Vuforia;

public class QRController : GenericSingletonClass<QRController> {
	
	
	WebCamTexture camTexture;
	Rect screenRect;
	public Image ToggleBtn;
	public Sprite on,off;
	public CloudRecoBehaviour cloudrec;
    public VuforiaBehaviour beh;
	bool scanning = false;

	// Use this for initialization
	void Start () {

	}
	
	public void QRScanning(){
		beh.enabled = false;
		SceneManager.LoadScene("QRScanning");
	}

	public void StopScanning(){
		Destroy (GenericSingletonClass<QRController>.Instance.gameObject);
		Destroy (GenericSingletonClass<ApplicationManager>.Instance.gameObject);
		SceneManager.LoadScene("MainScene");
	}

}
