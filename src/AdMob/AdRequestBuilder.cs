/*
 * Collects request settings in static fields and turns them into a library AdRequest on each
 * Build. The Add and Set methods only record values; Build replays every recorded test device,
 * keyword, optional gender, birthday and child-directed flag, extra and mediation extra into a new
 * AdRequest.Builder. Because the fields are static and nothing here clears them, settings
 * accumulate for the whole run and apply to every request built afterwards, including those the ad
 * view classes build when shown without a request.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;
using System;
using System.Collections.Generic;

namespace AdMob
{

    /// <summary>
    /// 广告请求
    /// </summary>
    public class AdRequestBuilder
    {

        /// <summary>
        /// 测试设备
        /// </summary>
        private static List<string> mTestDevicies = new List<string>();

        /// <summary>
        /// 关键字
        /// </summary>
        private static List<string> mKeywords = new List<string>();

        /// <summary>
        /// 额外参数
        /// </summary>
        private static Dictionary<string, string> mExtras = new Dictionary<string, string>();

        /// <summary>
        /// 生日
        /// </summary>
        private static DateTime? mBirthday;

        /// <summary>
        /// 性别
        /// </summary>
        private static Gender? mGender;

        /// <summary>
        /// 调解
        /// </summary>
        private static List<MediationExtras> mMediationExtras = new List<MediationExtras>();

        /// <summary>
        /// 是否含有不适合儿童的材料
        /// </summary>
        private static bool? mTagForChildDirectedTreatment;

        /// <summary>
        /// 增加测试设备
        /// </summary>
        /// <param name="device">设备编号</param>
        public static void AddTestDevice(string device)
        {
            // Duplicates are kept; a device added twice here is passed to the builder twice.
            mTestDevicies.Add(device);
        }

        /// <summary>
        /// 增加关键字
        /// </summary>
        /// <param name="keyword">关键字</param>
        public static void AddKeyWord(string keyword)
        {
            mKeywords.Add(keyword);
        }

        /// <summary>
        /// 设置生日
        /// </summary>
        /// <param name="birthday">生日</param>
        public static void SetBirthday(DateTime birthday)
        {
            // Stored as nullable so Build can tell an unset birthday from a set one; a later call
            // overwrites the earlier value.
            mBirthday = birthday;
        }

        /// <summary>
        /// 设置性别
        /// </summary>
        /// <param name="gender">性别</param>
        public static void SetGender(Gender gender)
        {
            mGender = gender;
        }

        /// <summary>
        /// 增加调解参数
        /// </summary>
        /// <param name="extras">调解参数</param>
        public static void AddMediationExtras(MediationExtras extras)
        {
            mMediationExtras.Add(extras);
        }

        /// <summary>
        /// 确定或者不确定带有不适合儿童的材料
        /// </summary>
        /// <param name="tagForChildDirectedTreatment">是否是这些材料</param>
        public static void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
        {
            mTagForChildDirectedTreatment = tagForChildDirectedTreatment;
        }

        /// <summary>
        /// 其它参数
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public static void AddExtra(string key, string value)
        {
            // Dictionary.Add throws ArgumentException when the key is already present, so each key
            // can be added only once.
            mExtras.Add(key, value);
        }

        /// <summary>
        /// 生成广告请求
        /// </summary>
        /// <returns>广告请求</returns>
        public static AdRequest Build()
        {
            AdRequest.Builder builder = new AdRequest.Builder();
            
            // The Count checks only skip empty loops; with every list empty and no optional value
            // set, Build returns whatever an untouched AdRequest.Builder produces.
            if (mTestDevicies.Count > 0) {
                for (int i = 0; i < mTestDevicies.Count; i++) {
                    builder.AddTestDevice(mTestDevicies[i]);
                }
            }

            if (mKeywords.Count > 0) {
                for (int j = 0; j < mKeywords.Count; j++) {
                    builder.AddKeyword(mKeywords[j]);
                }
            }

            // Nullable values are passed only when set, and the cast unwraps the stored value, so
            // an unset gender, birthday or flag never reaches the builder.
            if (mGender != null) {
                builder.SetGender((Gender)mGender);
            }

            if (mBirthday != null) {
                builder.SetBirthday((DateTime)mBirthday);
            }

            if (mTagForChildDirectedTreatment != null) {
                builder.TagForChildDirectedTreatment((bool)mTagForChildDirectedTreatment);
            }
            
            if (mExtras.Count > 0)
            {
                foreach (KeyValuePair<string, string> kvp in mExtras)
                {
                    builder.AddExtra(kvp.Key, kvp.Value);
                }
            }

            for (int k = 0; k < mMediationExtras.Count; k++) {
                builder.AddMediationExtras(mMediationExtras[k]);
            }

            return builder.Build();
        }

    }

}
