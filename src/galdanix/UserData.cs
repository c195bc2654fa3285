/*
 * Holds the player's progress as one lazily created shared instance. The saved part lives in a
 * SerializeData object: credits, base stat amounts, shop and extra upgrade levels, passes,
 * settings, tutorial flags and per-link records. Alongside it are short-lived pickup effects
 * (temporary pass, stealer, invincibility, temporary boost) kept only in memory. update must be
 * called each frame so these timers count down, expire and post HUD messages. The stat getters
 * combine a base amount with the sum of shop and extra levels. Link records are keyed by a stable
 * hash of the two city names, so either order of the names finds the same entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

using Polenter.Serialization;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace galdanix
{
	public class UserData
	{
		/// <summary>
		/// Explicit values 0 to 4, so a skin can be stored and compared as a plain number;
		/// MAX_SKINS_LEVEL is 4, the highest of these values.
		/// </summary>
		public enum Skin
		{
			SKIN_BLUE = 0,
			SKIN_GREEN = 1,
			SKIN_ORANGE = 2,
			SKIN_PURPLE = 3,
			SKIN_RED = 4,
		};

		private static UserData instance_ = null;
		private static readonly object lock_ = new object();
		/// <summary>
		/// Creation and the null check sit inside the lock, so callers on different threads all get
		/// the same single instance.
		/// </summary>
		public static UserData Instance
		{
			get
			{
				lock (lock_)
				{
					if (instance_ == null) instance_ = new UserData();
					return UserData.instance_;
				}
			}
		}

		// Loading and Saving data
		private UserData.SerializeData actualData_ = new UserData.SerializeData();
		/// <summary>
		/// Only this object carries what is saved; the timers and temporary effects below stay
		/// outside it and start afresh with each new instance. Replacing it swaps the entire saved
		/// state at once.
		/// </summary>
		public UserData.SerializeData ActualData
		{
			get { return actualData_; }
			set { actualData_ = value; }
		}

		/// <summary>
		/// Base multipliers applied in the stat getters to the saved amount plus upgrade levels.
		/// </summary>
		private const float DEFAULT_BOOST_AMOUNT = 5.0f;
		private const float BOOST_THRESHOLD_BASE_VELOCITY = 20.0f;
		private const float DEFAULT_BOOST_THRESHOLD = 1.0f;
		private const float DEFAULT_ACCELERATION_AMOUNT = 1.3f;
		private const float DEFAULT_DEXTERITY_AMOUNT = 1.0f;
		private const float DEFAULT_DENSITY_AMOUNT = 1.0f;
		private const float DEFAULT_THIEF_SHIELD_AMOUNT = 1.0f;

		/// <summary>
		/// Increments added to a base stat for each combined shop and extra level; the thief shield
		/// one is not read by any getter here.
		/// </summary>
		private const float THIEF_SHIELD_REDUDICTION_AMOUNT = 0.1f;
		private const float DENSITY_INCREASE_AMOUNT = 0.15f;
		private const float DEXTERITY_INCREASE_AMOUNT = 0.65f;
		
		private const float ACCELERATION_INCREASE_AMOUNT = 0.1f;
		private const float BOOST_INCREASE_AMOUNT = 0.1f;

		// Hack - can only buy a limited number of upgrades for now while other cities don't have hint badges

		const int THIEF_SHIELD_UPGRADE_COST = 300;
		const int DENSITY_UPGRADE_COST = 800;
		const int DEXTERITY_UPGRADE_COST = 400;
		const int RED_BARRIER_PASS_UPGRADE_COST = 500;
		const int GREEN_BARRIER_PASS_UPGRADE_COST = 500;
		const int BLUE_BARRIER_PASS_UPGRADE_COST = 500;
		const int YELLOW_BARRIER_PASS_UPGRADE_COST = 500;

		/// <summary>
		/// One price for every skin.
		/// </summary>
		const int SKINS_COST = 500;

		//Hack to keep within restictions of only 3 upgrades in game
		const int ACCELERATION_UPGRADE_COST = 800;
		const int BOOST_UPGRADE_COST = 800;

		//upgrade levels
		const int MAX_THIEF_LEVEL = 6;
		const int MAX_DENSITY_LEVEL = 8;
		const int MAX_DEXTERITY_LEVEL = 5;
		const int MAX_ACCELERATION_LEVEL = 6;
		const int MAX_BOOST_LEVEL = 6;
		const int MAX_SKINS_LEVEL = 4;

		/// <summary>
		/// addCredits clamps the saved balance to this ceiling.
		/// </summary>
		const int MAX_CREDIT_AMOUNT = 999999999;

		//current game information
		private Barrier.ColourType temporaryPass_ = Barrier.ColourType.NONE;
		/// <summary>
		/// Starts at 1.0, but the first update with no stealer time running sets it to 0.
		/// </summary>
		private float stealerAmount_ = DEFAULT_THIEF_SHIELD_AMOUNT;
		private float temporaryBoostAmount_ = 1.0f;
		private double stealerTimeRemaining_ = 0.0;
		private double temporaryPassTimeRemaining_ = 0.0;
		private double temporaryBoostTimeRemaining_ = 0.0;
		private double invincibilityTimeRemaining_ = 0.0;

		/// <summary>
		/// Defaults to the same city name as a new save's CurrentCity, but is not saved itself.
		/// </summary>
		private string targetCity_ = "Dakur";

		/// <summary>
		/// Kept outside SerializeData, so it is false again for every new instance.
		/// </summary>
		private bool shopPopupTextShown_;
		//constructors
		private UserData ()
		{
			ShopPopupTextShown = false;
		}

		/// <summary>
		/// Each timer is reduced by deltaTime. Once it drops below zero it is clamped to 0 and its
		/// effect is cleared; otherwise a HUD message with the remaining time is posted. A timer
		/// that was already 0 goes negative on the next positive delta and is simply cleared again.
		/// The boost timer posts no HUD message.
		/// </summary>
		public void update(double deltaTime)
		{
			stealerTimeRemaining_ -= deltaTime;
			temporaryPassTimeRemaining_ -= deltaTime;
			temporaryBoostTimeRemaining_ -= deltaTime;
			invincibilityTimeRemaining_ -= deltaTime;

			// When the stealer expires, its amount is zeroed as well, so StealerAmount reads 0
			// outside an active stealer.
			if(stealerTimeRemaining_ < 0.0)
			{
				stealerTimeRemaining_ = 0.0;
				stealerAmount_ = 0.0f;
			}
			else
			{
				HudMessage hudMessage = new HudMessage();
				hudMessage.ShowStealerIcon = true;
				hudMessage.TimerValue = (float)stealerTimeRemaining_;
                aqua.MessageSystem.Instance.postMessage<HudMessage>(hudMessage);
			}

			if(temporaryPassTimeRemaining_ < 0.0)
			{
				temporaryPassTimeRemaining_ = 0.0;
				temporaryPass_ = Barrier.ColourType.NONE;
			}
			else
			{
				HudMessage hudMessage = new HudMessage();
				// Equality tests against single colours, so a combined pass value shows no icon,
				// though the timer value is still posted.
				if(temporaryPass_ == Barrier.ColourType.RED)
				{
					hudMessage.ShowRedBarrierPassIcon = true;
				}
				else if(temporaryPass_ == Barrier.ColourType.GREEN)
				{
					hudMessage.ShowGreenBarrierPassIcon = true;
				}
				else if(temporaryPass_ == Barrier.ColourType.BLUE)
				{
					hudMessage.ShowBlueBarrierPassIcon = true;
				}
				else if(temporaryPass_ == Barrier.ColourType.YELLOW)
				{
					hudMessage.ShowYellowBarrierPassIcon = true;
				}
				hudMessage.TimerValue = (float)temporaryPassTimeRemaining_;
                aqua.MessageSystem.Instance.postMessage<HudMessage>(hudMessage);
			}

			// Expiry puts the boost amount back to 1.0; stopTemporaryBoost relies on this, since
			// it only zeroes the timer.
			if(temporaryBoostTimeRemaining_ < 0.0)
			{
				temporaryBoostTimeRemaining_ = 0.0;
				temporaryBoostAmount_ = 1.0f;
			}
			if(invincibilityTimeRemaining_ < 0.0)
				invincibilityTimeRemaining_ = 0.0;
			else
			{
				HudMessage hudMessage = new HudMessage();
				hudMessage.ShowInvincibleIcon = true;
				hudMessage.TimerValue = (float)invincibilityTimeRemaining_;
                aqua.MessageSystem.Instance.postMessage<HudMessage>(hudMessage);
			}
		}

		/// <summary>
		/// With resetPickupStack true, any temporary boost survives; the pass, stealer and
		/// invincibility are always cleared.
		/// </summary>
		public void resetPlayerSettings(bool resetPickupStack = false)
		{
			if(!resetPickupStack)
			{
				temporaryBoostTimeRemaining_ = 0.0;
				temporaryBoostAmount_ = 1.0f;
			}
			
			// setTemporaryPass, startStealer and startInvincibility all call this with true, so
			// starting any one of them cancels the other two.
			invincibilityTimeRemaining_ = 0.0;

			temporaryPass_ = Barrier.ColourType.NONE;
			temporaryPassTimeRemaining_ = 0.0;

			stealerTimeRemaining_ = 0.0;
			stealerAmount_ = 0.0f;
		}

		public bool skinAvailable(Skin skinType)
		{
			return false;
		}
 
		public Skin CurrentSkin
		{
			get { return actualData_.SkinType; }
			set { actualData_.SkinType = value; }
		}

		public float Boost
		{
			// Example: BoostAmount 1.0 with shop level 2 and extra level 1 gives 5 * (1 + 3 * 0.1)
			// = 6.5. The setter writes only the base amount, so reading back gives the scaled
			// value, not the one written.
			get { return DEFAULT_BOOST_AMOUNT * (actualData_.BoostAmount + ((actualData_.ShopBoostLevel + actualData_.ExtraBoostLevel) * BOOST_INCREASE_AMOUNT)); }
			set { actualData_.BoostAmount = value; }
		}

		public float BoostThreshold
		{
			// Uses the same boost levels as Boost. Example: base 1.0 with 3 levels gives 20 * 1.3
			// = 26.
			get { return BOOST_THRESHOLD_BASE_VELOCITY * (actualData_.BoostThreshold + ((actualData_.ShopBoostLevel + actualData_.ExtraBoostLevel) * BOOST_INCREASE_AMOUNT)); }
			set { actualData_.BoostThreshold = value; }
		}
		
		public float Acceleration
		{
			// Example: base 1.0 with 3 combined levels gives 1.3 * 1.3 = 1.69.
			get { return DEFAULT_ACCELERATION_AMOUNT * (actualData_.AccelerationAmount + ((actualData_.ShopAccelerationLevel + actualData_.ExtraAccelerationLevel) * ACCELERATION_INCREASE_AMOUNT)); }
			set { actualData_.AccelerationAmount = value; }
		}

		public float DefaultAcceleration
		{
			get{ return DEFAULT_ACCELERATION_AMOUNT; }
		}
		
		public float Dexterity
		{
			// Each level adds 0.65. Example: base 1.0 with 2 levels gives 1 * (1 + 1.3) = 2.3.
			get { return DEFAULT_DEXTERITY_AMOUNT * (actualData_.DexterityAmount + ((actualData_.ShopDexterityLevel + actualData_.ExtraDexterityLevel) * DEXTERITY_INCREASE_AMOUNT)); }
			set { actualData_.DexterityAmount = value; }
		}
		
		public float Density
		{
			// There is no multiplier here. With a new save's base of 0, the result is just the
			// levels times 0.15, e.g. 4 levels give 0.6.
			get { return actualData_.DensityAmount + ((actualData_.ShopDensityLevel + actualData_.ExtraDensityLevel) * DENSITY_INCREASE_AMOUNT); }
			set { actualData_.DensityAmount = value; }
		}

		public float ThiefShield
		{
			get
			{
				//Decides how long the player will be shielded from the thief.
				uint shopLevel = actualData_.ShopThiefShieldLevel + actualData_.ExtraThiefShielLevel;
				// Dividing by the level sum makes the value shrink as levels grow. A new save has
				// extra level 1, so base 1.0 gives 1.0; with shop 2 and extra 1 it gives 1/3. The
				// else branch avoids dividing by zero when both levels are 0.
				if(shopLevel != 0u)
					return DEFAULT_THIEF_SHIELD_AMOUNT * (actualData_.ThiefShieldAmount / shopLevel);
				else
					return DEFAULT_THIEF_SHIELD_AMOUNT * actualData_.ThiefShieldAmount;
			}
			set { actualData_.ThiefShieldAmount = value; }
		}
		
		/// <summary>
		/// These three tests are strictly greater than zero, so a timer clamped to 0 by update
		/// reads as inactive.
		/// </summary>
		public bool Invincible
		{
			get { return invincibilityTimeRemaining_ > 0; }
		}
		public bool StealerActive
		{
			get { return stealerTimeRemaining_ > 0; }
		}
		public bool TempBoost
		{
			get { return temporaryBoostTimeRemaining_ > 0; }
		}

		public float StealerAmount
		{
			get { return stealerAmount_; }
			set { stealerAmount_ = value; }
		}

		// credit bank
		public float Credits
		{
			get { return actualData_.Credits; }
		}

		public Barrier.ColourType PermanentBarrierPass
		{
			get { return actualData_.BarrierPass; }
		}

		public Barrier.ColourType TemporaryBarrierPass
		{
			get { return temporaryPass_; }
		}

		public bool hasPass(Barrier.ColourType passColor)
		{
			// The colours are treated as bit flags: the permanent and temporary passes are OR-ed,
			// and the result is true when any bit of passColor is set in either one. A passColor
			// with no bits set is always false.
			return (((int)actualData_.BarrierPass | (int)temporaryPass_) & (int)passColor) != 0;
		}
		
		public void setPermanentPass(Barrier.ColourType passColor)
		{
			// Replaces the saved pass outright rather than adding to it.
			actualData_.BarrierPass = passColor;
		}

		public void setTemporaryPass(double passTime, Barrier.ColourType passColor)
		{
			// Clears the other timed effects first, keeping only a running temporary boost.
			resetPlayerSettings(true);
			temporaryPass_ = passColor;
			temporaryPassTimeRemaining_ = passTime;
		}
		
		public void startStealer(double stealerTime, float stealerAmount)
		{
			resetPlayerSettings(true);
			stealerAmount_ = stealerAmount;
			stealerTimeRemaining_ = stealerTime;
		}

		public void startInvincibility(double invincibleTime)
		{
			resetPlayerSettings(true);
			invincibilityTimeRemaining_ = invincibleTime;
		}

		/// <summary>
		/// No reset is called here, so a boost can run alongside a pass, stealer or invincibility.
		/// A new call overwrites both the amount and the timer.
		/// </summary>
		public void startTemporaryBoost(double boostTime, float boostAmount)
		{
			temporaryBoostAmount_ = boostAmount;
			temporaryBoostTimeRemaining_ = boostTime;
		}

		public void stopTemporaryBoost()
		{
			// The amount stays as it was until the next update finds the timer below zero and
			// resets it to 1.0.
			temporaryBoostTimeRemaining_ = 0.0;
		}
		public float TemporaryBoostAmount
		{
			get { return temporaryBoostAmount_; }
		}

		public uint addCredits(uint credits)
		{
			// The saved balance is a signed int, so the uint is cast before adding; the total is
			// then clamped to MAX_CREDIT_AMOUNT.
			actualData_.Credits += (int)credits;
			if(actualData_.Credits > MAX_CREDIT_AMOUNT)
				actualData_.Credits = MAX_CREDIT_AMOUNT;
			
			return (uint)actualData_.Credits;
		}

		public uint removeCredits(uint credits)
		{
			actualData_.Credits -= (int)credits;
			// The balance never goes below 0, so removing more credits than are held empties the
			// balance without an error.
			if(actualData_.Credits < 0)
				actualData_.Credits = 0;

			return (uint)actualData_.Credits;
		}

		// string.GetHashCode differs from run to run, the saved links need the same key every time
		private static int linkKey(string combined)
		{
			// A fixed polynomial hash: key = key * 31 + character, with wraparound allowed by
			// unchecked. Example: "ab" gives 97 * 31 + 98 = 3105. Only the key is stored, so the
			// city names cannot be read back from a dictionary.
			int key = 0;
			foreach(char c in combined)
				key = unchecked(key * 31 + c);
			return key;
		}
		
		public void setCityLinkTime(string fromCity, string toCity, float time)
		{
			string combined = fromCity + " " + toCity;
			// The link has no direction. The "from to" key is tried first, then "to from". A brand
			// new entry is stored under the "to from" key, because combined has already been
			// swapped when Add runs.
			if(actualData_.CityLinkTimes.ContainsKey(linkKey(combined)))
				actualData_.CityLinkTimes[linkKey(combined)] = time;
			else
			{
				combined = toCity + " " + fromCity;
				// Either way, the given time replaces any stored one without a comparison.
				if(actualData_.CityLinkTimes.ContainsKey(linkKey(combined)))
					actualData_.CityLinkTimes[linkKey(combined)] = time;
				else
					actualData_.CityLinkTimes.Add(linkKey(combined), time);
			}
		}
		
		public float getCityLinkTime(string fromCity, string toCity)
		{
			// Returns 0 when neither order of the names has a stored entry.
			float time = 0.0f;
			string combined = fromCity + " " + toCity;
			if(actualData_.CityLinkTimes.ContainsKey(linkKey(combined)))
				time = actualData_.CityLinkTimes[linkKey(combined)];
			else
			{
				// Example: a time set with ("A", "B") is stored under the key of "B A", so this
				// fallback finds it for ("A", "B") while ("B", "A") finds it on the first try.
				combined = toCity + " " + fromCity;
				if(actualData_.CityLinkTimes.ContainsKey(linkKey(combined)))
					time = actualData_.CityLinkTimes[linkKey(combined)];
			}
			return time;
		}
		
		/// <summary>
		/// Uses the same two-order lookup and insertion as setCityLinkTime, but on the gold
		/// dictionary.
		/// </summary>
		public void setCityLinkGold(string fromCity, string toCity, bool hasGold)
		{
			string combined = fromCity + " " + toCity;
			if(actualData_.CityLinkGolds.ContainsKey(linkKey(combined)))
				actualData_.CityLinkGolds[linkKey(combined)] = hasGold;
			else
			{
				combined = toCity + " " + fromCity;
				if(actualData_.CityLinkGolds.ContainsKey(linkKey(combined)))
					actualData_.CityLinkGolds[linkKey(combined)] = hasGold;
				else
					actualData_.CityLinkGolds.Add(linkKey(combined), hasGold);
			}
		}
		
		public bool getCityLinkGold(string fromCity, string toCity)
		{
			// Returns false when no entry exists for either order of the names.
			bool hasGold = false;
			string combined = fromCity + " " + toCity;
			if(actualData_.CityLinkGolds.ContainsKey(linkKey(combined)))
				hasGold = actualData_.CityLinkGolds[linkKey(combined)];
			else
			{
				combined = toCity + " " + fromCity;
				if(actualData_.CityLinkGolds.ContainsKey(linkKey(combined)))
					hasGold = actualData_.CityLinkGolds[linkKey(combined)];
			}
			return hasGold;
		}
		
		public void setBonusReceived(string city)
		{
			// The indexer adds the city if it is missing and overwrites it if present, so repeated
			// calls are harmless.
			actualData_.BonusesReceived[city] = true;
		}

		public bool getBonusReceived(string city)
		{
			// Unknown cities read as false, with no entry added.
			if(actualData_.BonusesReceived.ContainsKey(city))
				return actualData_.BonusesReceived[city];
			else
				return false;
		}
		public bool HasJumpDrive
		{
			get{ return actualData_.HasJumpDrive; }
			set{ actualData_.HasJumpDrive = value; }
		}

		public string CurrentCity
		{
			get{ return actualData_.CurrentCity; }
			set{ actualData_.CurrentCity = value; }
		}

		public string TargetCity
		{
			get{ return targetCity_; }
			set{ targetCity_ = value; }
		}

		//Upgrade shop stuff
		public uint ShopThiefShieldUpgradeLevel
		{
			// Shop levels and the Extra levels below are summed in the stat getters, so each pair
			// of levels adds to the same stat.
			get { return actualData_.ShopThiefShieldLevel; }
			set { actualData_.ShopThiefShieldLevel = value; }
		}
		
		public uint ShopDensityUpgradeLevel
		{
			get { return actualData_.ShopDensityLevel; }
			set { actualData_.ShopDensityLevel = value; }
		}
		
		public uint ShopDexterityUpgradeLevel
		{
			get { return actualData_.ShopDexterityLevel; }
			set { actualData_.ShopDexterityLevel = value; }
		}
		
		public uint ShopAccelerationUpgradeLevel
		{
			get { return actualData_.ShopAccelerationLevel; }
			set { actualData_.ShopAccelerationLevel = value; }
		}

		public uint ShopBoostUpgradeLevel
		{
			get { return actualData_.ShopBoostLevel; }
			set { actualData_.ShopBoostLevel = value; }
		}

		//extra boost stuff
		
		public uint ExtraThiefShieldUpgradeLevel
		{
			get { return actualData_.ExtraThiefShielLevel; }
			set { actualData_.ExtraThiefShielLevel = value; }
		}

		public uint ExtraDensityUpgradeLevel
		{
			get { return actualData_.ExtraDensityLevel; }
			set { actualData_.ExtraDensityLevel = value; }
		}

		public uint ExtraDexterityUpgradeLevel
		{
			get { return actualData_.ExtraDexterityLevel; }
			set { actualData_.ExtraDexterityLevel = value; }
		}

		public uint ExtraAccelerationUpgradeLevel
		{
			get { return actualData_.ExtraAccelerationLevel; }
			set { actualData_.ExtraAccelerationLevel = value; }
		}
		
		public uint ExtraBoostUpgradeLevel
		{
			get { return actualData_.ExtraBoostLevel; }
			set { actualData_.ExtraBoostLevel = value; }
		}
	

		//Purchaseable constants
		public uint MaxShopThiefUpgradeLevel
		{
			// The int constants are returned as uint; the UserData class itself does not enforce
			// these caps on the level setters.
			get { return MAX_THIEF_LEVEL; }
		}

		public uint MaxShopDensityUpgradeLevel
		{
			get { return MAX_DENSITY_LEVEL; }
		}

		public uint MaxShopDexterityUpgradeLevel
		{
			get { return MAX_DEXTERITY_LEVEL; }
		}

		public uint MaxShopAccelerationUpgradeLevel
		{
			get { return MAX_ACCELERATION_LEVEL; }
		}
		
		public uint MaxShopBoostUpgradeLevel
		{
			get { return MAX_BOOST_LEVEL; }
		}

		public uint MaxShopSkinsUpgradeLevel
		{
			get { return MAX_SKINS_LEVEL; }
		}
		public int ThiefShieldUpgradeCost
		{
			get { return THIEF_SHIELD_UPGRADE_COST; }
		}

		public int DensityUpgradeCost
		{
			get { return DENSITY_UPGRADE_COST; }
		}
		
		public int DexterityUpgradeCost
		{
			get { return DEXTERITY_UPGRADE_COST; }
		}

		public int RedBarrierPassUpgradeCost
		{
			get { return RED_BARRIER_PASS_UPGRADE_COST; }
		}

		public int GreenBarrierPassUpgradeCost
		{
			get { return GREEN_BARRIER_PASS_UPGRADE_COST; }
		}

		public int BlueBarrierPassUpgradeCost
		{
			get { return BLUE_BARRIER_PASS_UPGRADE_COST; }
		}

		public int YellowBarrierPassUpgradeCost
		{
			get { return YELLOW_BARRIER_PASS_UPGRADE_COST; }
		}

		public int SkinsCost
		{
			get { return SKINS_COST; }
		}

		public int AccelerationUpgradeCost
		{
			get { return ACCELERATION_UPGRADE_COST; }
		}
		
		public int BoostUpgradeCost
		{
			get { return BOOST_UPGRADE_COST; }
		}

		public float DensityIncreaseAmount
		{
			get { return DENSITY_INCREASE_AMOUNT; }
		}

		public float AccelerationIncreaseAmount
		{
			get { return ACCELERATION_INCREASE_AMOUNT; }
		}

		public float DefaultAccelerationAmount
		{
			get { return DEFAULT_ACCELERATION_AMOUNT; }
		}

		public bool MusicEnabled
		{
			get { return actualData_.MusicEnabled; }
			set { actualData_.MusicEnabled = value; }
		}
		public bool SfxEnabled
		{
			get { return actualData_.SfxEnabled; }
			set { actualData_.SfxEnabled = value; }
		}
		/// <summary>
		/// Not part of SerializeData, so this flag is not saved with the rest of the player data.
		/// </summary>
		public bool ShopPopupTextShown
		{
			get => shopPopupTextShown_;
			set => shopPopupTextShown_ = value;
		}

		//Serialization class, this gets saved and loaded to file system. Dictionary's cannot be serialized using Polenter so we instead use hashcode values of two city names.
		public class SerializeData
		{
			//General player data..
			private int saveDataVersion_ = 3;
			/// <summary>
			/// Field initialisers here are the values a brand new save starts with.
			/// </summary>
			private int survivalMaxDistance_ = 0;
			private int survivalLastDistance_ = 0;
			private int credits_ = 0;
			private float boostAmount_ = 1.0f;
			/// <summary>
			/// A base of 1.0 makes BoostThreshold start at 20 before any levels.
			/// </summary>
			private float boostThreshold_ = DEFAULT_BOOST_THRESHOLD;
			private float accelerationAmount_ = 1.0f;
			private float dexterityAmount_ = DEFAULT_DEXTERITY_AMOUNT;
			/// <summary>
			/// Density starts at 0, unlike the other stats, which start at 1.0.
			/// </summary>
			private float densityAmount_ = 0.0f;
			private float thiefShieldAmount_ = DEFAULT_THIEF_SHIELD_AMOUNT;
			private Skin skinType_ = Skin.SKIN_BLUE;

			public int SaveDataVersion { get { return saveDataVersion_; } set { saveDataVersion_ = value; } }
			public int SurvivalMaxDistance { get { return survivalMaxDistance_; } set { survivalMaxDistance_ = value; } }
			public int SurvivalLastDistance { get { return survivalLastDistance_; } set { survivalLastDistance_ = value; } }
			public int Credits { get { return credits_; } set { credits_ = value; } }
			public float BoostAmount { get { return boostAmount_; } set { boostAmount_ = value; } }
			public float BoostThreshold { get { return boostThreshold_; } set { boostThreshold_ = value; } }
			public float AccelerationAmount { get { return accelerationAmount_; } set { accelerationAmount_ = value; } }
			public float DexterityAmount { get { return dexterityAmount_; } set { dexterityAmount_ = value; } }
			public float DensityAmount { get { return densityAmount_; } set { densityAmount_ = value; } }
			public float ThiefShieldAmount { get { return thiefShieldAmount_; } set { thiefShieldAmount_ = value; } }
			public Skin SkinType { get { return skinType_; } set { skinType_ = value; } }
			
			//Upgrade shop stuff
			//Player can only buy up to the amounts that the below settings are set to, beyond this collecting upgrade pickups will yield more credits
			private uint shopThiefShieldUpgradeLevel_ = 0;
			/// <summary>
			/// Bought levels. The getters add these to the matching extra level, and Max values in
			/// UserData give the purchase limits.
			/// </summary>
			private uint shopDensityUpgradeLevel_ = 0;
			private uint shopDexterityUpgradeLeveL_ = 0;
			private uint shopAccelerationUpgradeLevel_ = 0;
			private uint shopBoostUpgradeLevel_ = 0;
			private uint shopSkinUpgradeLevel_ = 0;

			public uint ShopThiefShieldLevel { get { return shopThiefShieldUpgradeLevel_; } set { shopThiefShieldUpgradeLevel_ = value; } }
			public uint ShopDensityLevel { get { return shopDensityUpgradeLevel_; } set { shopDensityUpgradeLevel_ = value; } }
			public uint ShopDexterityLevel { get { return shopDexterityUpgradeLeveL_; } set { shopDexterityUpgradeLeveL_ = value; } }
			public uint ShopAccelerationLevel { get { return shopAccelerationUpgradeLevel_; } set { shopAccelerationUpgradeLevel_ = value; } }
			public uint ShopBoostLevel { get { return shopBoostUpgradeLevel_; } set { shopBoostUpgradeLevel_ = value; } }
			public uint ShopSkinLevel { get { return shopSkinUpgradeLevel_; } set { shopSkinUpgradeLevel_ = value; } }

			//extra boost stuff
			private uint extraThiefShieldUpgradeLevel_ = 1;
			/// <summary>
			/// The thief shield extra level starts at 1 while the others start at 0, so ThiefShield
			/// divides by at least 1 on a new save.
			/// </summary>
			private uint extraDensityUpgradeLevel_ = 0;
			private uint extraDexterityUpgradeLeveL_ = 0;
			private uint extraAccelerationUpgradeLevel_ = 0;
			private uint extraBoostUpgradeLevel_ = 0;

			/// <summary>
			/// Every saved value is exposed as a public property with both get and set, which
			/// Polenter's serializer reads and writes when saving and loading.
			/// </summary>
			public uint ExtraThiefShielLevel { get { return extraThiefShieldUpgradeLevel_; } set { extraThiefShieldUpgradeLevel_ = value; } }
			public uint ExtraDensityLevel { get { return extraDensityUpgradeLevel_; } set { extraDensityUpgradeLevel_ = value; } }
			public uint ExtraDexterityLevel { get { return extraDexterityUpgradeLeveL_; } set { extraDexterityUpgradeLeveL_ = value; } }
			public uint ExtraAccelerationLevel { get { return extraAccelerationUpgradeLevel_; } set { extraAccelerationUpgradeLevel_ = value; } }
			public uint ExtraBoostLevel { get { return extraBoostUpgradeLevel_; } set { extraBoostUpgradeLevel_ = value; } }

			//Pass stuff
			private Barrier.ColourType barrierPass_ = Barrier.ColourType.NONE;
			/// <summary>
			/// Holds bit-flag colours that hasPass combines with the temporary pass;
			/// setPermanentPass overwrites the whole value.
			/// </summary>
			public Barrier.ColourType BarrierPass { get { return barrierPass_; } set { barrierPass_ = value; } }

			//Settings
			private bool musicEnabled_ = true;
			private bool sfxEnabled_ = true;
			public bool MusicEnabled{ get { return musicEnabled_; } set { musicEnabled_ = value; } }
			public bool SfxEnabled{ get { return sfxEnabled_; } set { sfxEnabled_ = value; } }

			//Tutorial / popups
			private bool tutorialIntroductionShown_ = false;
			private bool barrierShown_ = false;
			private bool pickUpRedPassShown_ = false;
			private bool pickUpGreenPassShown_ = false;
			private bool pickUpBluePassShown_ = false;
			private bool pickUpYellowPassShown_ = false;
			private bool pickUpInvincibleShown_ = false;
			private bool pickUpBoosterShown_ = false;
			private bool pickupStealerShown_ = false;
			private bool pickupBumpShown_ = false;
			private bool pickupBombShown_ = false;
			private bool pickupCreditShown_ = false;
			private bool pickupTeleportShown_ = false;
			private bool lanePusherShown_ = false;
			private bool brokenLaneShown_ = false;
			private bool enemyHoverShown_ = false;
			private bool enemyNormalShown_ = false;
			private bool enemySwitcherShown_ = false;

			public bool TutorialIntroductionShown{ get { return tutorialIntroductionShown_; } set { tutorialIntroductionShown_ = value; } }
			public bool BarrierShown{ get { return barrierShown_; } set { barrierShown_ = value; } }
			public bool PickUpRedPassShown{ get { return pickUpRedPassShown_; } set { pickUpRedPassShown_ = value; } }
			public bool PickUpGreenPassShown{ get { return pickUpGreenPassShown_; } set { pickUpGreenPassShown_ = value; } }
			public bool PickUpBluePassShown{ get { return pickUpBluePassShown_; } set { pickUpBluePassShown_ = value; } }
			public bool PickUpYellowPassShown{ get { return pickUpYellowPassShown_; } set { pickUpYellowPassShown_ = value; } }
			public bool PickUpInvincibleShown{ get { return pickUpInvincibleShown_; } set { pickUpInvincibleShown_ = value; } }
			public bool PickUpBoosterShown{ get { return pickUpBoosterShown_; } set { pickUpBoosterShown_ = value; } }
			public bool PickupStealerShown{ get { return pickupStealerShown_; } set { pickupStealerShown_ = value; } }
			public bool PickupBumpShown{ get { return pickupBumpShown_; } set { pickupBumpShown_ = value; } }
			public bool PickupBombShown{ get { return pickupBombShown_; } set { pickupBombShown_ = value; } }
			public bool PickupCreditShown{ get { return pickupCreditShown_; } set { pickupCreditShown_ = value; } }
			public bool PickupTeleportShown{ get { return pickupTeleportShown_; } set { pickupTeleportShown_ = value; } }
			public bool LanePusherShown{ get { return lanePusherShown_; } set { lanePusherShown_ = value; } }
			public bool BrokenLaneShown{ get { return brokenLaneShown_; } set { brokenLaneShown_ = value; } }
			public bool EnemyHoverShown{ get { return enemyHoverShown_; } set { enemyHoverShown_ = value; } }
			public bool EnemyNormalShown{ get { return enemyNormalShown_; } set { enemyNormalShown_ = value; } }
			public bool EnemySwitcherShown{ get { return enemySwitcherShown_; } set { enemySwitcherShown_ = value; } }

			//Path information
			private bool hasJumpDrive_ = false;
			public bool HasJumpDrive { get { return hasJumpDrive_; } set { hasJumpDrive_ = value; } }
			/// <summary>
			/// Same starting city as UserData.targetCity_, but this one is saved.
			/// </summary>
			private string currentCity_ = "Dakur";
			public string CurrentCity { get { return currentCity_; } set { currentCity_ = value; } }

			//Keep track of the best time for each link in a dictionary
			private Dictionary<int, float> cityLinkTimes_ = new Dictionary<int, float>();
			/// <summary>
			/// Keyed by linkKey of the two city names joined with a space; the value is the time
			/// last stored through setCityLinkTime.
			/// </summary>
			public Dictionary<int, float> CityLinkTimes { get { return cityLinkTimes_; } set { cityLinkTimes_ = value; } }

			//Keep track of which links have a gold badge in a dictionary
			private Dictionary<int, bool> cityLinkGolds_ = new Dictionary<int, bool>();
			/// <summary>
			/// Same keys as CityLinkTimes; true marks a link with a gold badge.
			/// </summary>
			public Dictionary<int, bool> CityLinkGolds { get { return cityLinkGolds_; } set { cityLinkGolds_ = value; } }

            // Track which cities have had the first completed bonus paid
		    private Dictionary<string, bool> bonusesReceived_ = new Dictionary<string, bool>();
		    /// <summary>
		    /// Keyed by plain city name rather than a hash; a missing entry counts as no bonus
		    /// paid.
		    /// </summary>
		    public Dictionary<string, bool> BonusesReceived
		    {
                get { return bonusesReceived_; }
                set { bonusesReceived_ = value; }
		    }
		};
	};
}
