/*
 * Reads codes from the device camera with ZXing. Start disables Vuforia and opens the first camera
 * at a requested 480×640 and 30 fps, which throws if the device has no camera. Each Update shows
 * the feed and decodes the current frame, writing any text it finds. Disabling stops and destroys
 * the camera texture, and QuitScanning hands off to QRController.StopScanning.
 */
using UnityEngine;
using ZXing;
using ZXing.QrCode;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Vuforia;

public class Reading : MonoBehaviour 
{
	WebCamTexture camTexture;
	IBarcodeReader barcodeReader;

	public Text resultText;
	Rect screenRect;
	public RawImage plane;
	Texture2D tex;

	void Start()
	{

		VuforiaBehaviour.Instance.enabled = false;
		
		screenRect = new Rect (0, 0, Screen.width, Screen.height);
		camTexture = new WebCamTexture (WebCamTexture.devices [0].name, 480, 640, 30);

		if (camTexture != null) 
		{
			camTexture.Play ();
		}

		barcodeReader = new BarcodeReader ();
	}

	void Update()
	{
		plane.texture = camTexture;
		Result result = barcodeReader.Decode(camTexture.GetPixels32(), camTexture.width, camTexture.height);
		if (result != null)
		{
			resultText.text = result.Text;
		}
	}

	void OnDisable()
	{
		camTexture.Stop ();
		Destroy ( camTexture );
	}

	public void QuitScanning()
	{
		camTexture.Stop();
		GenericSingletonClass <QRController>.Instance.StopScanning ();
	}
}
