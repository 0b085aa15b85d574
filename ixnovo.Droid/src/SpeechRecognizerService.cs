/*
 * Wraps Android's SpeechRecognizer as a Xamarin.Forms dependency service that turns speech into
 * text. Init must be called with an activity first, because creating the recognizer, building the
 * intent and requesting permissions all use that static activity. StartRecognizer sets up a
 * listening session and starts it on the main thread. The recognizer then calls the listener
 * methods here, which set IsRecording and pass recognized text to SpeechCollected. The recognizer,
 * the activity and both events are static, so every instance the dependency service creates shares
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Speech;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Speech.SpeechRecognizer;
using Application = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(ixnovo.Droid.SpeechRecognizerService))]
namespace ixnovo.Droid
{

    public class SpeechRecognizerService : FormsApplicationActivity, Android.Speech.IRecognitionListener, ISpeechRecognizerService
    {
        static SpeechRecognizer mSpeechRecognizer;
        Intent mSpeechRecognizerIntent;
        static Activity curContext;

        bool _IsRecording;
        /// <summary>
        /// Becomes true in OnReadyForSpeech and false in OnEndOfSpeech or OnError; each set raises
        /// PropertyChanged.
        /// </summary>
        public bool IsRecording
        {
            get => _IsRecording;
            set
            {
                _IsRecording = value;
                OnPropertyChanged("IsRecording");
            }
        }
        public static void Init(Activity ctx)
        {
            curContext = ctx;
        }

        public SpeechRecognizerService()
        {
            if (mSpeechRecognizer == null)
            {
                // Created here the first time; after StopRecognizer has destroyed it,
                // StartRecognizer creates a new one.
                mSpeechRecognizer = CreateSpeechRecognizer(curContext);
            }
        }

        static event EventHandler<IList<string>> _SpeechCollected;

        static event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Both properties read and replace a static event field. A handler set through one
        /// instance is therefore seen by every instance, and assigning replaces any handler set
        /// earlier.
        /// </summary>
        public EventHandler<IList<string>> SpeechCollected { get => _SpeechCollected; set => _SpeechCollected = value; }
        public PropertyChangedEventHandler PropertyChanged { get => _propertyChanged; set => _propertyChanged = value; }

        protected void OnPropertyChanged([CallerMemberName] string name = null) => _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public void StartRecognizer()
        {
            try
            {
                // The recognizer's methods must be called from the main application thread, so the
                // whole setup is posted there.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    mSpeechRecognizer ??= CreateSpeechRecognizer(curContext);
                    mSpeechRecognizer.SetRecognitionListener(this);
                    mSpeechRecognizerIntent = new Intent(Intent.ActionRecognizeSpeech);
                    // Asks for 1500 ms of silence before input counts as complete, at least 1500
                    // ms of input, and a single result in free-form language.
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 1500);
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 1500);
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 1500);
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                    mSpeechRecognizerIntent.PutExtra(RecognizerIntent.ExtraCallingPackage, curContext.PackageName);

                    RequestPermissionsManually();

                    StartListening();
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ex}");
            }
        }

        /// <summary>
        /// Stops any session and releases the recognizer. Each step skips a null recognizer, so
        /// repeated calls do nothing more.
        /// </summary>
        public void StopRecognizer()
        {
            mSpeechRecognizer?.StopListening();
            mSpeechRecognizer?.Destroy();
            mSpeechRecognizer = null;
        }

        void RequestPermissionsManually()
        {
            var permissionList = new List<string>();

            // Collects only the permissions not yet granted; nothing is requested when both are
            // held.
            if (curContext.CheckSelfPermission(Android.Manifest.Permission.Internet) != Permission.Granted)
                permissionList.Add(Android.Manifest.Permission.Internet);
            if (curContext.CheckSelfPermission(Android.Manifest.Permission.RecordAudio) != Permission.Granted)
                permissionList.Add(Android.Manifest.Permission.RecordAudio);

            if (permissionList.Count > 0)
            {
                var permissions = permissionList.ToArray();

                // The request code is the number of missing permissions, 1 or 2.
                curContext.RequestPermissions(permissions, permissions.Length);
            }
        }


        public void OnError([GeneratedEnum] SpeechRecognizerError error)
        {
            IsRecording = false;

            Console.WriteLine($"{error}");
        }

        public void OnResults(Bundle results)
        {
            // ResultsRecognition holds the candidate transcriptions; a missing list raises no
            // event.
            IList<string> stringData = results.GetStringArrayList(SpeechRecognizer.ResultsRecognition);

            if (stringData != null)
            {
                _SpeechCollected?.Invoke(this, stringData);

            }

        }

        void StartListening()
        {
            // Uses the intent built in StartRecognizer, so that setup must run first.
            mSpeechRecognizer.StartListening(mSpeechRecognizerIntent);
        }

        public void OnBeginningOfSpeech()
        {
        }

        public void OnBufferReceived(byte[] buffer)
        {
        }

        public void OnEndOfSpeech()
        {
            IsRecording = false;
        }

        public void OnEvent(int eventType, Bundle bnd)
        {
        }

        public void OnPartialResults(Bundle partialResults)
        {
        }

        public void OnReadyForSpeech(Bundle bdl)
        {
            IsRecording = true;
        }

        public void OnRmsChanged(float rmsdB)
        {
        }
    }
}
