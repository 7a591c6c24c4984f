// Stand-in for the Google Mobile Ads plugin's AdRequest and its Builder (the plugin cannot be had here): the
// request keeps all its builder was given.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation;

namespace GoogleMobileAds.Api
{

    /// <summary>
    /// The targeting sent with a load
    /// </summary>
    public class AdRequest
    {

        private AdRequest(Builder builder)
        {
            TestDevices = new List<string>(builder.mTestDevices);
            Keywords = new List<string>(builder.mKeywords);
            Gender = builder.mGender;
            Birthday = builder.mBirthday;
            TagForChildDirectedTreatment = builder.mTagForChildDirectedTreatment;
            Extras = new Dictionary<string, string>(builder.mExtras);
            MediationExtras = new List<MediationExtras>(builder.mMediationExtras);
        }

        public IReadOnlyList<string> TestDevices { get; }

        public IReadOnlyList<string> Keywords { get; }

        public Gender? Gender { get; }

        public DateTime? Birthday { get; }

        public bool? TagForChildDirectedTreatment { get; }

        public IReadOnlyDictionary<string, string> Extras { get; }

        public IReadOnlyList<MediationExtras> MediationExtras { get; }

        /// <summary>
        /// Collects the targeting of a request
        /// </summary>
        public class Builder
        {

            internal List<string> mTestDevices = new List<string>();
            internal List<string> mKeywords = new List<string>();
            internal Gender? mGender;
            internal DateTime? mBirthday;
            internal bool? mTagForChildDirectedTreatment;
            internal Dictionary<string, string> mExtras = new Dictionary<string, string>();
            internal List<MediationExtras> mMediationExtras = new List<MediationExtras>();

            public Builder AddTestDevice(string deviceId)
            {
                mTestDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                mKeywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                mGender = gender;
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                mBirthday = birthday;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                mTagForChildDirectedTreatment = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                mExtras[key] = value;
                return this;
            }

            public Builder AddMediationExtras(MediationExtras extras)
            {
                mMediationExtras.Add(extras);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(this);
            }

        }

    }

}
