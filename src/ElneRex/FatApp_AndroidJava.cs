/*
 * Wraps Unity's AndroidJava bridge for native Android features: class lookup, null-tolerant calls,
 * logging, alert dialogs and the system share sheet. Class lookups go through the main thread's
 * context class loader, which is cached in a static field when the type initialises. Alerts and
 * share requests are queued under a lock on the calling thread and handed to the activity's UI
 * thread through runOnUiThread, which removes one queued entry per runnable. Dialog button presses
 * come back to Unity as a UnitySendMessage to the FatApp object, and share images are written to
 * the app cache and exposed through a FileProvider content URI.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using I2.Loc;

namespace ElneRex
{
    public class FatApp_AndroidJava
    {
        /// <summary>
        /// The main thread's context class loader, fetched once. NewAndroidJavaClass passes it to
        /// Class.forName, so lookups don't depend on the calling thread's loader.
        /// </summary>
        private static AndroidJavaObject gClassLoader = getMainClassLoader();
        private static AndroidJavaClass gClassClass = new AndroidJavaClass("java.lang.Class");
        private static AndroidJavaClass gLogClass = new AndroidJavaClass("android.util.Log");

        /// <summary>
        /// Proxy for a Java listener interface that reports a fixed code to Unity. call() sends the
        /// code, as a string, to the method onNativeAlertCallback on the GameObject named FatApp.
        /// </summary>
        private class NativeAlertCallback : AndroidJavaProxy
        {
            private readonly string data;

            protected NativeAlertCallback(string javaInterface, int code)
                : base(javaInterface)
            {
                data = string.Format("{0}", code);
            }

            protected void call()
            {
                AndroidJavaClass unityPlayerClass = GetUnityPlayerClass();
                unityPlayerClass.CallStatic("UnitySendMessage", new object[] { "FatApp", "onNativeAlertCallback", data });
            }
        }

        private class NativeAlertClickCallback : NativeAlertCallback
        {
            public NativeAlertClickCallback(int code)
                : base("android.content.DialogInterface$OnClickListener", code) { }

            /// <summary>
            /// AndroidJavaProxy routes Java's onClick call here by name. The which argument is
            /// ignored because each button gets its own proxy carrying its own code.
            /// </summary>
            private void onClick(AndroidJavaObject dialog, int which)
            {
                this.call();
            }
        }

        private class NativeAlertCancelCallback : NativeAlertCallback
        {
            public NativeAlertCancelCallback(int code)
                : base("android.content.DialogInterface$OnCancelListener", code) { }

            /// <summary>
            /// Cancellation reports code 0, the same as the cancel button.
            /// </summary>
            private void onCancel(AndroidJavaObject dialog)
            {
                this.call();
            }
        }

        static public AndroidJavaClass NewAndroidJavaClass(string className)
        {
            // Class.forName(name, true, loader) initialises the class and resolves it through
            // gClassLoader.
            return gClassClass.CallStatic<AndroidJavaClass>("forName", new object[] { className, true, gClassLoader });
        }

        static public AndroidJavaClass GetUnityPlayerClass()
        {
            AndroidJavaClass unityPlayerClass = NewAndroidJavaClass("com.unity3d.player.UnityPlayer");
            return unityPlayerClass;
        }

        static public AndroidJavaObject GetCurrentActivity()
        {
            AndroidJavaClass unityPlayerClass = GetUnityPlayerClass();
            AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            return currentActivity;
        }

        private static AndroidJavaObject getMainClassLoader()
        {
            AndroidJavaClass looperClass = new AndroidJavaClass("android.os.Looper");
            AndroidJavaObject mainLooper = looperClass.CallStatic<AndroidJavaObject>("getMainLooper");
            AndroidJavaObject thread = mainLooper.Call<AndroidJavaObject>("getThread");
            // Reads the context class loader of the main looper's thread, which is the Android
            // main thread.
            return thread.Call<AndroidJavaObject>("getContextClassLoader");
        }

        /// <summary>
        /// Returns null instead of throwing when the Java method returns null, which Unity reports
        /// as an exception with a fixed message. Any other exception is rethrown unchanged.
        /// </summary>
        static public AndroidJavaObject CallNullableMethod(AndroidJavaObject obj, string methodName, params object[] args)
        {
            AndroidJavaObject result = null;

            try
            {
                result = obj.Call<AndroidJavaObject>(methodName, args);
            }
            catch (Exception e)
            {
                if (!isAndroidJavaObjectNullPtrException(e))
                    throw;
            }

            return result;
        }

        /// <summary>
        /// Static counterpart of CallNullableMethod, with the same null handling.
        /// </summary>
        static public AndroidJavaObject CallNullableStaticMethod(AndroidJavaObject obj, string methodName, params object[] args)
        {
            AndroidJavaObject result = null;

            try
            {
                result = obj.CallStatic<AndroidJavaObject>(methodName, args);
            }
            catch (Exception e)
            {
                if (!isAndroidJavaObjectNullPtrException(e))
                    throw;
            }

            return result;
        }

        private static bool isAndroidJavaObjectNullPtrException(Exception e)
        {
            // Matches the exact message text, so any other wording of that error is rethrown.
            return e.Message == "JNI: Init'd AndroidJavaObject with null ptr!";
        }

        static public void TimestampLog(string tag, string message)
        {
            // Logs at info level through android.util.Log.i; the returned int is discarded.
            gLogClass.CallStatic<int>("i", new object[] { tag, message });
        }

        /// <summary>
        /// Pending alerts, each holding title, message, cancel label and other label. Entries are
        /// added on the caller's thread and removed on the UI thread, hence the lock on SyncRoot.
        /// </summary>
        private static Queue<string[]> m_NativeAlertQueue = new Queue<string[]>();

        private static void showNativeAlertOnUiThread()
        {
            string[] properties;

            lock (((ICollection)m_NativeAlertQueue).SyncRoot)
            {
                // Each runnable posted by ShowNativeAlert removes exactly one entry, so alerts
                // appear in the order they were requested.
                properties = m_NativeAlertQueue.Dequeue();
            }

            string title = properties[0];
            string message = properties[1];
            string cancelButton = properties[2];
            string otherButton = properties[3];

            AndroidJavaObject builder = new AndroidJavaObject("android.app.AlertDialog$Builder", FatApp_AndroidJava.GetCurrentActivity());
            AndroidJavaObject nativeDialog = builder.Call<AndroidJavaObject>("create");
            nativeDialog.Call("setTitle", title);
            nativeDialog.Call("setMessage", message);
            // With two labels, the cancel label goes on the negative button and reports 0, and the
            // other label goes on the positive button and reports 1. With only a cancel label, it
            // sits on the positive button and reports 0.
            if (otherButton != null)
            {
                nativeDialog.Call("setButton", -2 /* DialogInterface.BUTTON_NEGATIVE */, cancelButton, new NativeAlertClickCallback(0));
                nativeDialog.Call("setButton", -1 /* DialogInterface.BUTTON_POSITIVE */, otherButton, new NativeAlertClickCallback(1));
            }
            else
            {
                nativeDialog.Call("setButton", -1 /* DialogInterface.BUTTON_POSITIVE */, cancelButton, new NativeAlertClickCallback(0));
            }
            // The dialog can't be cancelled by the back key or an outside touch, so the user
            // closes it through a button.
            nativeDialog.Call("setCancelable", false);
            nativeDialog.Call("setOnCancelListener", new NativeAlertCancelCallback(0));
            nativeDialog.Call("show");
        }

        /// <summary>
        /// Can be called from the Unity thread; the dialog itself is built later, on the UI thread,
        /// from the queued strings.
        /// </summary>
        static public void ShowNativeAlert(string title, string message, string cancelButton, string otherButton)
        {
            AndroidJavaObject currentActivity = GetCurrentActivity();
            string[] properties = new string[] { title, message, cancelButton, otherButton };

            lock (((ICollection)m_NativeAlertQueue).SyncRoot)
            {
                m_NativeAlertQueue.Enqueue(properties);
            }

            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showNativeAlertOnUiThread));
        }

        private static Queue<object[]> m_ShareSheetQueue = new Queue<object[]>();

        /// <summary>
        /// Reads the package's declared providers and returns the authority of the first one whose
        /// class is the support-library FileProvider. Returns null when there is no such provider,
        /// when the provider list is null, or when the lookup throws AndroidJavaException.
        /// </summary>
        private static string getFileProviderAuthority()
        {
            string authority = null;

            var activity = GetCurrentActivity();
            var pm = activity.Call<AndroidJavaObject>("getPackageManager");
            var packageName = activity.Call<AndroidJavaObject>("getPackageName");

            var getProvidersFlagAndroid = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("GET_PROVIDERS");

            try {
                var packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, getProvidersFlagAndroid);
                foreach (var provider in packageInfo.Get<AndroidJavaObject[]>("providers") ?? new AndroidJavaObject[0])
                    if (provider.Get<string>("name") == "android.support.v4.content.FileProvider")
                    {
                        authority = provider.Get<string>("authority");
                        break;
                    }
            } catch (AndroidJavaException) {
            }
            return authority;
        }

        private static void showShareSheetOnUiThread()
        {
            AndroidJavaObject currentActivity = GetCurrentActivity();

            object[] properties;

            lock (((ICollection)m_ShareSheetQueue).SyncRoot)
            {
                properties = m_ShareSheetQueue.Dequeue();
            }

            // Entries come in the order ShowShareSheet packs them: text, subject, image path or
            // null, then three localized chooser titles (other, image, text).
            string text = (string)properties[0];
            string subject = (string)properties[1];
            string image = (string)properties[2];
            string[] messages = (string[])properties[3];

            // Without a FileProvider authority the image is not attached, even if its file was
            // written.
            string fileProviderAuthority = null;
            if (image != null)
            {
                fileProviderAuthority = getFileProviderAuthority();
            }

            // The chooser title is messages[1] when an image is attached, messages[2] for text
            // without an image, and messages[0] otherwise. E.g. image plus text keeps messages[1],
            // because the text step only replaces messages[0].
            string chooserSubject = messages[0];

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            string ACTION_SEND = intentClass.GetStatic<string>("ACTION_SEND");
            intentObject.Call<AndroidJavaObject>("setAction", ACTION_SEND);

            if (fileProviderAuthority != null)
            {
                AndroidJavaObject imageObject = new AndroidJavaObject("java.io.File", image);
                AndroidJavaClass fileProviderClass = NewAndroidJavaClass("android.support.v4.content.FileProvider");
                AndroidJavaObject uri = fileProviderClass.CallStatic<AndroidJavaObject>(
                    "getUriForFile", currentActivity, fileProviderAuthority, imageObject);
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
                // The MIME type comes from the content resolver for the provider URI. The
                // read-permission flag lets the receiving app open that URI.
                string mime = contentResolver.Call<string>("getType", uri);

                string EXTRA_STREAM = intentClass.GetStatic<string>("EXTRA_STREAM");
                int FLAG_GRANT_READ_URI_PERMISSION = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");

                intentObject.Call<AndroidJavaObject>("setType", mime);
                intentObject.Call<AndroidJavaObject>("putExtra", EXTRA_STREAM, uri);
                intentObject.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);

                chooserSubject = messages[1];
            }

            if (text != null)
            {
                string EXTRA_TEXT = intentClass.GetStatic<string>("EXTRA_TEXT");
                intentObject.Call<AndroidJavaObject>("putExtra", EXTRA_TEXT, text);

                if (chooserSubject == messages[0])
                {
                    chooserSubject = messages[2];
                }
            }

            if (subject != null)
            {
                string EXTRA_SUBJECT = intentClass.GetStatic<string>("EXTRA_SUBJECT");
                intentObject.Call<AndroidJavaObject>("putExtra", EXTRA_SUBJECT, subject);
            }

            AndroidJavaObject chooserObject = intentClass.CallStatic<AndroidJavaObject>(
                "createChooser", intentObject, chooserSubject);
            currentActivity.Call("startActivity", chooserObject);
        }

        /// <summary>
        /// title and url are alternatives for the shared text: title wins, and url is used only
        /// when title is null.
        /// </summary>
        static public void ShowShareSheet(string title, string subject, byte[] encodedImage, string url)
        {
            AndroidJavaObject currentActivity = GetCurrentActivity();

            bool want_image = false;
            AndroidJavaObject cacheDir = currentActivity.Call<AndroidJavaObject>("getCacheDir");
            // The image always goes to the same cache path, so each share overwrites the previous
            // screenshot.
            string imagesDir = Path.Combine(cacheDir.Call<string>("getPath"), "images");
            string imagePath = Path.Combine(imagesDir, "screenshot_image.png");

            if (encodedImage != null)
            {
                // want_image is set only after the write succeeds. A SystemException from creating
                // the folder or writing the file leaves it false, and the share goes out without
                // an image.
                try
                {
                    Directory.CreateDirectory(imagesDir);
                    File.WriteAllBytes(imagePath, encodedImage);
                    want_image = true;
                }
                catch (SystemException)
                {
                }
            }

            string text = null;
            if (title != null)
            {
                text = title;
            }
            else if (url != null)
            {
                text = url;
            }

            object[] properties = new object[] {
                text, subject, want_image ? imagePath : null,
                new string[3] {
                    ScriptLocalization.System.SYS_SHARE_OTHER,
                    ScriptLocalization.System.SYS_SHARE_IMAGE,
                    ScriptLocalization.System.SYS_SHARE_TEXT
                }
            };

            lock (((ICollection)m_ShareSheetQueue).SyncRoot)
            {
                m_ShareSheetQueue.Enqueue(properties);
            }

            // One runnable per queued entry keeps each enqueue paired with one dequeue.
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showShareSheetOnUiThread));
        }
    }
}
