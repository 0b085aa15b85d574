/*
 * Declares the platform-facing contracts that the shared code calls: network and Wi-Fi details,
 * sound cues, speech recognition, a device identifier and an update check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELLENO.OBNELIOLib.Models;

namespace ixnovo
{
    // Device services that the platform head provides through DependencyService.

    public interface INetworkService
    {
        string GetIP();
        string GetIPAddress();
        string GetSSID();
        DevWifiInfo GetWifiInfo();
    }

    public interface IPlaySoundService
    {
        void PlaySuccess();
        void PlayLowSuccess();
        void PlayError();
        void PlayAlarm();
        void PlayNotification();
    }

    public interface ISpeechRecognizerService
    {
        bool IsRecording { get; set; }
        /// <summary>
        /// This is a settable delegate property rather than an event, so assigning it with =
        /// replaces any handler set before.
        /// </summary>
        EventHandler<IList<string>> SpeechCollected { get; set; }
        /// <summary>
        /// Like SpeechCollected, this is a plain delegate property, so assigning it replaces rather
        /// than adds a handler.
        /// </summary>
        PropertyChangedEventHandler PropertyChanged { get; set; }
        void StartRecognizer();
        void StopRecognizer();
    }

    public interface ISystemService
    {
        string GetIdentifier();
    }

    public interface ILaunchUpdateCheck
    {
        void CheckForAppUpdate();
    }
}
