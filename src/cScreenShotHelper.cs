using System.Collections;
using UnityEngine;
using I2.Loc;
using ElneRex;

/// <summary>
/// Sits on the UI camera. Takes a picture of the screen at the end of the frame and hands it to
/// the device's share sheet with the text for what is being shared. Off an Android device there
/// is no share sheet, so the share is only logged.
/// </summary>
public class cScreenShotHelper : MonoBehaviour
{
    public void TakeScreenshot( cButton.eButton shareButton )
    {
        StartCoroutine( CaptureAndShare( shareButton ) );
    }

    private IEnumerator CaptureAndShare( cButton.eButton shareButton )
    {
        // The screen can be read back only once the frame has been drawn.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
        byte[] image = screenshot.EncodeToPNG();
        Destroy( screenshot );

        string text;
        switch ( shareButton )
        {
            case cButton.eButton.GAME_RESULT_SHARE:
                text = ScriptLocalization.Sharing.ShareScore;
                break;
            case cButton.eButton.SHARE_CHARACTER_SHARE:
                text = ScriptLocalization.Sharing.ShareCharacter;
                break;
            default:
                text = ScriptLocalization.Sharing.ShareCrimeLord;
                break;
        }

        if ( Application.platform == RuntimePlatform.Android )
        {
            FatApp_AndroidJava.ShowShareSheet( text, ScriptLocalization.App_Name, image, URLBuilder.GetShareAppURL( Main.FatApp ) );
        }
        else
        {
            Debug.Log( "Share (" + shareButton + "): " + text );
        }
    }
}
