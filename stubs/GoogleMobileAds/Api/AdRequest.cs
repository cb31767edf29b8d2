// Stand-in for the ad plug-in's AdRequest, AdSize and AdFailedToLoadEventArgs: plain holders of what
// the game's script gives them.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public readonly List<string> TestDevices = new List<string>(), Keywords = new List<string>();
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public Gender Gender;
        public DateTime? Birthday;
        public bool? ChildDirected;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.ChildDirected = tag; return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            /// <summary>
            /// Build returns the builder's own request, so later builder calls change it too; the
            /// plugin's Build makes a new AdRequest.
            /// </summary>
            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }
}
