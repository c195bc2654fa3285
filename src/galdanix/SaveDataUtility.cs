/*
 * Loads, saves and deletes the player's UserData as a single binary file under /Documents.
 * SharpSerializer in size-optimized binary mode is used for both directions. One lazily created
 * instance is reached through Instance, and it records the outcome of the last save or load in
 * Status. On load, data whose SaveDataVersion matches a freshly constructed SerializeData is used
 * as-is; otherwise it is passed to transferSaveDataVersion, which copies its fields one by one. No
 * exceptions from file access or serialization are caught here, so they propagate to the caller.
 */
using System;
using Sce.PlayStation.Core;
using System.IO;
// Serialization Tools
using Polenter.Serialization;
using Polenter.Serialization.Core;
using Polenter.Serialization.Core.Binary;
using Polenter.Serialization.Advanced.Binary;

namespace galdanix
{
    /// <summary>
    /// Maintains Save Data integrity
    /// </summary>
    public class SaveDataUtility
    {
        /// <summary>
        /// This class assigns STATUS_SAVE_SUCCESS, STATUS_LOAD_SUCCESS, STATUS_LOAD_NO_SAVE_DATA
        /// and STATUS_ERROR_INVALID_FILE. STATUS_NONE holds until the first save or load.
        /// </summary>
        public enum SaveDataStatus
        {
            STATUS_NONE,
            STATUS_SAVE_SUCCESS,
            STATUS_SAVE_DATA_CORRUPT,
            STATUS_LOAD_SUCCESS,
            STATUS_LOAD_NO_SAVE_DATA,
            STATUS_ERROR_UNKNOWN,
            STATUS_ERROR_INVALID_FILE,
        }

        const String SAVE_DATA_FILE_PATH = "/Documents/" + "sdata.dat";    // package access only

        /// <summary>
        /// The global singleton instance of the serialize utility. How this works is that only
        /// one copy of this class exists across the application. Notice that the constructor is 
        /// marked private, which means that other classes cannot ordinary access it. In the 
        /// property 'Instance' you can see it declares a new instance of the class if one is not
        /// already present, otherwise the same copy of the class gets returned.
        /// </summary>
        public static SaveDataUtility Instance
        {
            get
            {
                // thread safe checks
                lock (SaveDataUtility.lock_)
                {
                    if (SaveDataUtility.instance_ == null)
                    {
                        SaveDataUtility.instance_ = new SaveDataUtility();
                    }
                    return SaveDataUtility.instance_;
                }
            }
        }

        private static SaveDataUtility instance_ = null;
        private static readonly object lock_ = new object();

        /// <summary>
        /// Keeps the result of the most recent save or load; deleteData does not change it.
        /// </summary>
        SaveDataStatus status_ = SaveDataStatus.STATUS_NONE;

        private SaveDataUtility() { }


        // ******************************
        // ******** Methods *************
        // ******************************

        public SaveDataStatus Status
        {
            get { return status_; }
        }

        public void saveData()
        {
            // FileMode.Create makes a new file or truncates an existing one, so each save fully
            // replaces the previous contents.
            Stream saveFile = File.Open(SAVE_DATA_FILE_PATH, FileMode.Create);
            // These serializer settings must match the ones in loadData, or the saved file can't
            // be read back.
            SharpSerializerBinarySettings settings = new SharpSerializerBinarySettings(BinarySerializationMode.SizeOptimized);
            SharpSerializer binFormatter = new SharpSerializer(settings);           

            // Finally, serialize and close file.
            binFormatter.Serialize(UserData.Instance.ActualData, saveFile);
            saveFile.Close();
            // Set only after Serialize and Close have returned; if either throws, Status keeps its
            // previous value.
            status_ = SaveDataStatus.STATUS_SAVE_SUCCESS;
        }

        public void loadData()
        {
            // A missing file isn't treated as an error: Status reports no save data and ActualData
            // is left unchanged.
            if (File.Exists(SAVE_DATA_FILE_PATH))
            {
                Stream saveFile = File.Open(SAVE_DATA_FILE_PATH, FileMode.Open);

                if (saveFile != null)
                {
                    SharpSerializerBinarySettings settings = new SharpSerializerBinarySettings(BinarySerializationMode.SizeOptimized);
                    SharpSerializer binFormatter = new SharpSerializer(settings);

                    // The cast requires the file's root object to be a UserData.SerializeData; any
                    // other root type makes it throw.
                    UserData.SerializeData deserializeData = (UserData.SerializeData)binFormatter.Deserialize(saveFile);
                    // A new SerializeData supplies the current version number, so the expected
                    // version is whatever its constructor sets.
                    UserData.SerializeData currentVersion = new UserData.SerializeData();
                    if (deserializeData.SaveDataVersion == currentVersion.SaveDataVersion)
                    {
                        UserData.Instance.ActualData = deserializeData;
                    }
                    else
                    {
                        transferSaveDataVersion(deserializeData, currentVersion.SaveDataVersion);
                    }

                    saveFile.Close();
                    // Load success is reported for both the matching-version path and the transfer
                    // path.
                    status_ = SaveDataStatus.STATUS_LOAD_SUCCESS;
                }
                else
                {
                    status_ = SaveDataStatus.STATUS_ERROR_INVALID_FILE;
                }

                saveFile.Close();
                saveFile.Dispose();
            }
            else
            {
                // Save file does not exist.
                status_ = SaveDataStatus.STATUS_LOAD_NO_SAVE_DATA;
            }
        }

        /// <summary>
        /// Resets the in-memory data to SerializeData defaults even when no file exists; Status is
        /// not updated.
        /// </summary>
        public void deleteData()
        {
            if (File.Exists(SAVE_DATA_FILE_PATH))
            {
                File.Delete(SAVE_DATA_FILE_PATH);
            }
            UserData.Instance.ActualData = new UserData.SerializeData();
        }

        /// <summary>
        /// Assigns each listed field of the loaded data to newSaveData, which is taken from
        /// UserData.Instance.ActualData. Any SerializeData field not listed here is not carried
        /// over from the file. A new field that should survive a version change needs its own line
        /// here.
        /// </summary>
        private void transferSaveDataVersion(UserData.SerializeData oldVersion, int newVersionNumber)
        {
            UserData.SerializeData newSaveData = UserData.Instance.ActualData;

            newSaveData.SaveDataVersion = oldVersion.SaveDataVersion;
            newSaveData.SurvivalMaxDistance = oldVersion.SurvivalMaxDistance;
            newSaveData.SurvivalLastDistance = oldVersion.SurvivalLastDistance;
            newSaveData.Credits = oldVersion.Credits;
            newSaveData.BoostAmount = oldVersion.BoostAmount;
            newSaveData.BoostThreshold = oldVersion.BoostThreshold;
            newSaveData.AccelerationAmount = oldVersion.AccelerationAmount;
            newSaveData.DexterityAmount = oldVersion.DexterityAmount;
            newSaveData.DensityAmount = oldVersion.DensityAmount;
            newSaveData.ThiefShieldAmount = oldVersion.ThiefShieldAmount;
            newSaveData.SkinType = oldVersion.SkinType;
            newSaveData.ShopThiefShieldLevel = oldVersion.ShopThiefShieldLevel;
            newSaveData.ShopDensityLevel = oldVersion.ShopDensityLevel;
            newSaveData.ShopDexterityLevel = oldVersion.ShopDexterityLevel;
            newSaveData.ShopAccelerationLevel = oldVersion.ShopAccelerationLevel;
            newSaveData.ShopBoostLevel = oldVersion.ShopBoostLevel;
            newSaveData.ShopSkinLevel = oldVersion.ShopSkinLevel;
            newSaveData.ExtraThiefShielLevel = oldVersion.ExtraThiefShielLevel;
            newSaveData.ExtraDensityLevel = oldVersion.ExtraDensityLevel;
            newSaveData.ExtraDexterityLevel = oldVersion.ExtraDexterityLevel;
            newSaveData.ExtraAccelerationLevel = oldVersion.ExtraAccelerationLevel;
            newSaveData.ExtraBoostLevel = oldVersion.ExtraBoostLevel;
            newSaveData.BarrierPass = oldVersion.BarrierPass;
            newSaveData.MusicEnabled = oldVersion.MusicEnabled;
            newSaveData.SfxEnabled = oldVersion.SfxEnabled;
            newSaveData.CurrentCity = oldVersion.CurrentCity;
            newSaveData.TutorialIntroductionShown = oldVersion.TutorialIntroductionShown;
            newSaveData.BarrierShown = oldVersion.BarrierShown;
            newSaveData.PickUpRedPassShown = oldVersion.PickUpRedPassShown;
            newSaveData.PickUpGreenPassShown = oldVersion.PickUpGreenPassShown;
            newSaveData.PickUpBluePassShown = oldVersion.PickUpBluePassShown;
            newSaveData.PickUpYellowPassShown = oldVersion.PickUpYellowPassShown;
            newSaveData.PickUpInvincibleShown = oldVersion.PickUpInvincibleShown;
            newSaveData.PickUpBoosterShown = oldVersion.PickUpBoosterShown;
            newSaveData.PickupStealerShown = oldVersion.PickupStealerShown;
            newSaveData.PickupBombShown = oldVersion.PickupBombShown;
            newSaveData.PickupBumpShown = oldVersion.PickupBumpShown;
            newSaveData.PickupCreditShown = oldVersion.PickupCreditShown;
            newSaveData.PickupTeleportShown = oldVersion.PickupTeleportShown;
            newSaveData.LanePusherShown = oldVersion.LanePusherShown;
            newSaveData.BrokenLaneShown = oldVersion.BrokenLaneShown;
            newSaveData.EnemyHoverShown = oldVersion.EnemyHoverShown;
            newSaveData.EnemyNormalShown = oldVersion.EnemyNormalShown;
            newSaveData.EnemySwitcherShown = oldVersion.EnemySwitcherShown;
            newSaveData.CityLinkTimes = oldVersion.CityLinkTimes;
            newSaveData.CityLinkGolds = oldVersion.CityLinkGolds;
            newSaveData.BonusesReceived = oldVersion.BonusesReceived;
            newSaveData.HasJumpDrive = oldVersion.HasJumpDrive;
        }
    } // End of Class
} // End of Namespace
