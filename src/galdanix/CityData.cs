/*
 * Holds the fixed campaign map: each city's system, its neighbouring cities and descriptive text,
 * plus a challenge and reward for each system capital, all behind one lazily created shared
 * instance. Neighbours are stored as space-separated names, with "None" meaning no link, and the
 * query methods either split those strings or substring-search them. isReachable and
 * getCurrentCityLinks read the player's current city from UserData. getCoordinates builds its
 * per-system position maps once, on the first call, by creating each selection screen and taking
 * its coordinates. grantReward writes upgrades or credits into UserData and returns the message to
 * display.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace galdanix
{
	public class CityData
	{
		/// <summary>
		/// Result of isReachable, which places a target city against the current city: the same
		/// city, a listed backward neighbour, a listed forward neighbour, or none of these.
		/// </summary>
		public enum Reachable
		{
			UNREACHABLE,
			IS_HERE,
			BACKWARD,
			FORWARDS
		};
		
		/// <summary>
		/// Space-separated names of the five capitals, matching the keys of challengeTexts_;
		/// isCapital searches this as plain text.
		/// </summary>
		private const string CAPITAL_CITIES = "Sentellia NewTandari Heliopolis ImperialCity Setovia";
		
		/// <summary>
		/// Static per-city data; system holds the capital name of the city's system, and backward
		/// and forwards hold space-separated neighbour names, or "None" at an end of the chain, as
		/// at Dakur's backward side and at Cragus's and Baiux's forward side.
		/// </summary>
		private struct LevelInfo
		{
			public string system;
			public string backward;
			public string forwards;
			public string information;
			public string population;
		}
		
		/// <summary>
		/// A capital's challenge: display text, reward text, and the distance the challenge asks
		/// for, returned by getChallengeDistance.
		/// </summary>
		private struct ChallengeInfo
		{
			public string challengeText;
			public string rewardText;
			public float  distance;
		}

		/// <summary>
		/// Keyed by capital name only, so a challenge lookup for any other city throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string,ChallengeInfo> challengeTexts_;
		/// <summary>
		/// Keyed by city name; every city query indexes this directly, so an unknown name throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string,LevelInfo> levels_;
		/// <summary>
		/// System name mapped to a map of named positions; stays null until the first
		/// getCoordinates call fills it.
		/// </summary>
		private Dictionary<string, Dictionary<string, Vector2>> cityCoordinates_;

		private static CityData instance_ = null;
		private static readonly object lock_ = new object(); // thread safety!

		public static CityData Instance
		{
			get
			{
				// Locking on every read means two threads cannot both see null and create two
				// instances, at the price of a lock on each access.
				lock(lock_)
				{
					if (instance_ == null)
						instance_ = new CityData();
				
					return instance_;
				}
			}
		}

		private CityData()
		{
			challengeTexts_ = new Dictionary<string,ChallengeInfo>
			{
				{ "Sentellia",  new ChallengeInfo 
					{ challengeText = "Survive for a distance of 2000 parsecs.\nAll collisions are fatal.",
					  rewardText    = "Reward:\n+1 Acceleration",
					  distance		= 2000f} },
				{ "NewTandari",  new ChallengeInfo 
					{ challengeText = "Survive for a distance of 4000 parsecs.\nAll collisions are fatal.",
					  rewardText    = "Reward:\n1000 credits",
					  distance		= 4000f} },
				{ "Heliopolis",  new ChallengeInfo 
					{ challengeText = "Survive for a distance of 6000 parsecs.\nAll collisions are fatal.",
					  rewardText    = "Reward:\n+1 Dexterity",
					  distance		= 6000f} },
				{ "ImperialCity",  new ChallengeInfo 
					{ challengeText = "Reach a distance of 8000 parsecs.\nAll collisions are fatal.",
					  rewardText    = "Reward\n+1 Boost",
					  distance		= 8000f} },
				{ "Setovia",  new ChallengeInfo 
					{ challengeText = "Reach a distance of 8000 parsecs.\nAll collisions are fatal.",
					  rewardText    = "Reward\n+1 Density",
					  distance		= 8000f} },
			};

			// A city may list several neighbours; for example, Acanthus forwards to Histrion,
			// ImperialCity and Karistos, and Histrion lists all three as backward, and these
			// strings are all that isReachable, getCurrentCityLinks and getCityLinks read.
			levels_ = new Dictionary<string,LevelInfo>
			{

				{ "Dakur",
					new LevelInfo 
					{ system			= "Sentellia",
			          backward			= "None",
					  forwards			= "Daviox",
					  information		= "Distance from core: 43,000 LY\nType: Mining, Feudal, Commercial\nSatellites: 2\nYearly Cycle: 304 local days",
					  population		= "Population: 50 Million\nZusken Raiders 61%\nHumans 32%\nOthers 7%" }
								
				},
				{ "Daviox",
					new LevelInfo 
					{ system			= "Sentellia",
			          backward			= "Dakur",
					  forwards			= "Sentellia",
					  information		= "Distance from core: 32,000 LY\nType: Kritarchy Capital City\nSatellites: 7\nYearly Cycle: 345 local days",
					  population		= "Population: 280 Billion\nHumans 30%\nZusken 30%\nGrugans 30%\nOthers 10%" }
				},
				{ "Sentellia",
					new LevelInfo 
					{ system			= "Sentellia",
			          backward			= "Daviox",
					  forwards			= "Talsius",
					  information		= "Distance from core: 32,000 LY\nType: Kritarchy Capital City\nSatellites: 7\nYearly Cycle: 345 local days",
					  population		= "Population: 280 Billion\nHumans 30%\nZusken 30%\nGrugans 30%\nOthers 10%" }
				},
				{ "Talsius",
					new LevelInfo 
					{ system			= "Sentellia",
			          backward			= "Sentellia",
					  forwards			= "Merak",
					  information		= "Distance from core: 34,000 LY\nType: Agricultural, Industrial\nSatellites: 3\nYearly Cycle: 312 local days",
					  population		= "Population: 1 Billion\nGrugans 72%\nHumans 27%\nOthers 27%" }
				},
				{ "Merak",
					new LevelInfo 
					{ system			= "Sentellia",
			          backward			= "Talsius",
					  forwards			= "Kribel",
					  information		= "Distance from core: 1,200 LY\nType: Hi-Tech, Industrial\nSatellites: 9\nYearly Cycle: 422 local days",
					  population		= "Population: 230 Million\nHumans 68%\nMutrillians 18%\nOthers 18%" }
				},
				{ "Kribel",
					new LevelInfo 
					{ system			= "NewTandari",
			          backward			= "Merak",
					  forwards			= "Ragmar",
					  information		= "Distance from core: 54,000 LY\nType: Hi-Tech, Green Economy\nSatellites: 5\nYearly Cycle: 413 local days",
					  population		= "Population: 670 Million\nHutts 43%\nHumans 29%\nOusters 15%\nOthers 13%" }
				},
				{ "Ragmar",
					new LevelInfo 
					{ system			= "NewTandari",
			          backward			= "Kribel",
					  forwards			= "Abaris",
					  information		= "Distance from core: 14,000 LY\nType: Industrial, Feudal, Hi-Tech\nSatellites: 4\nYearly Cycle: 368 local days",
					  population		= "Population: 222 Million\nHumans 78%\nOthers 22%" }
				},
				{ "Abaris",
					new LevelInfo 
					{ system			= "NewTandari",
			          backward			= "Ragmar",
					  forwards			= "Thanatos",
					  information		= "Distance from core: 21,000 LY\nType: Feudal, Agrarian\nSatellites: 3\nYearly Cycle: 368 local days",
					  population		= "Population: 850 Million\nnMutrillians 30%\nCruscats 30%\nShanix 20%\nHutts 20%" }
				},
				{ "Thanatos",
					new LevelInfo 
					{ system			= "NewTandari",
			          backward			= "Abaris",
					  forwards			= "NewTandari",
					  information		= "Distance from core: 73,000 LY\nType: Industrial, Trade, Feudal\nSatellites: 10\nYearly Cycle: 328 local days",
					  population		= "Population: 90 million\nCruscats 58%\nZusken Raider 10%\nHutts 10%\nOthers 22%" }
				},
				{ "NewTandari",
					new LevelInfo 
					{ system			= "NewTandari",
			          backward			= "Thanatos",
					  forwards			= "Xyrgon",
					  information		= "Distance from core: 30,000 LY\nType: Plutocracy Capital City\nSatellites: 7\nYearly Cycle: 366 local days",
					  population		= "Population: 210 Billion\nZusken 45%\nHumans 25%\nMutrillians 15%\nCruscats 15%" }
				},
				{ "Xyrgon",
					new LevelInfo 
					{ system			= "Heliopolis",
			          backward			= "NewTandari",
					  forwards			= "Meresti Harran",
					  information		= "Distance from core: 11,000 LY\nType: Hi-Tech, Green Economy\nSatellites: 0\nYearly Cycle: 678 local days",
					  population		= "Population: 150 Million\nWippits 75%\nHumans 25%" }
				},
				{ "Meresti",
					new LevelInfo 
					{ system			= "Heliopolis",
			          backward			= "Xyrgon",
					  forwards			= "Heliopolis Tilurium",
					  information		= "Distance from core: 51,000 LY\nType: Scientific\nSatellites: 8\nYearly Cycle: 301 local days",
					  population		= "Population: 430 Million\nUlcans 60%\nHumans 25%\nOusters 15%" }
				},
				{ "Harran",
					new LevelInfo 
					{ system			= "Heliopolis",
			          backward			= "Xyrgon Heliopolis",
					  forwards			= "Tilurium",
					  information		= "Distance from core: 100,000 LY\nType: Hi-Tech, Green Economy\nSatellites: 17\nYearly Cycle: 678 local days",
					  population		= "Population: 0.9 Billion\nMutrillians 30%\nCruscats 30%\nShanix 20%\nHutts 20%" }
				},
				{ "Heliopolis",
					new LevelInfo 
					{ system			= "Heliopolis",
			          backward			= "Meresti",
					  forwards			= "Harran",
					  information		= "Distance from core: 140,000 LY\nType: Plutocracy Capital City\nSatellites: 1\nYearly Cycle: 4,332 local days",
					  population		= "Population: 335 Billion\nShanix 45%\nZusken 20%\nHumans 20%\nOthers 15%" }
				},
				{ "Tilurium",
					new LevelInfo 
					{ system			= "Heliopolis",
			          backward			= "Harran Meresti",
					  forwards			= "Kugrig",
					  information		= "Distance from core: 65,000 LY\nType: Industrial, Democratic\nSatellites: 7\nYearly Cycle: 258 local days",
					  population		= "Population: 80 Million\nWippits 50%\nCruscats 50%" }
				},
				{ "Kugrig",
					new LevelInfo 
					{ system			= "ImperialCity",
			          backward			= "Tilurium",
					  forwards			= "Acanthus",
					  information		= "Distance from core: 33,000 LY\nType: Commercial, Mining\nSatellites: 12\nYearly Cycle: 301 local days",
					  population		= "Population: 270 Million\nHutts 45%\nZusken Raiders 15%\nOthers 40%" }
				},
				{ "Acanthus",
					new LevelInfo 
					{ system			= "ImperialCity",
			          backward			= "Kugrig",
					  forwards			= "Histrion ImperialCity Karistos",
					  information		= "Distance from core: 1,900 LY\nType: Hi-Tech, Industrial\nSatellites: 11\nYearly Cycle: 354 local days",
					  population		= "Population: 170 Million\nHumans 60%\nMutrillians 22%\nOthers 18%" }
				},
				{ "Histrion",
					new LevelInfo 
					{ system			= "ImperialCity",
			          backward			= "ImperialCity Acanthus Karistos",
					  forwards			= "Okrom",
					  information		= "Distance from core: 8,000 LY\nType: Tourism\nSatellites: 21\nYearly Cycle: 301 local days",
					  population		= "Population: 700 Million\nGrugans 30%\nOusters 25%\nHumans 10%\nOthers 35%" }
				},
				{ "ImperialCity",
					new LevelInfo 
					{ system			= "ImperialCity",
			          backward			= "Acanthus",
					  forwards			= "Histrion",
					  information		= "Distance from core: 60,000 LY\nType: Plutocracy Capital City\nSatellites: 0\nYearly Cycle: 452 local days",
					  population		= "Population: 1 Trillion\nHumans 20%\nGrugans 20%\nMutrillians 15%\nOusters 10%\nOthers 35%" }
				},
				{ "Karistos",
					new LevelInfo 
					{ system			= "ImperialCity",
			          backward			= "Acanthus",
					  forwards			= "Histrion",
					  information		= "Distance from core: 77,000 LY\nType: Agricultural, Green Economy\nSatellites: 4\nYearly Cycle: 533 local days",
					  population		= "Population: 770 Million\nHumans 48%\nWippits 32%\nUlcans 10%\nOthers 20%" }
				},
				{ "Okrom",
					new LevelInfo 
					{ system			= "Setovia",
			          backward			= "Histrion",
					  forwards			= "Orium",
					  information		= "Distance from core: 122,000 LY\nType: Mining, Feudal\nSatellites:0\nYearly Cycle: 267 local days",
					  population		= "Population: 490 Million\nGrugans 30%\nOusters 25%\nHumans 25%\nZusken Raiders 20%" }
				},
				{ "Orium",
					new LevelInfo 
					{ system			= "Setovia",
			          backward			= "Okrom",
					  forwards			= "Setovia",
					  information		= "Distance from core: 124,000 LY\nType: Industrial, Agrarian\nSatellites: 5\nYearly Cycle: 180 local days",
					  population		= "Population: 30 Million\nWippits 70%\nHumans 30%" }
				},
				{ "Setovia",
					new LevelInfo 
					{ system			= "Setovia",
			          backward			= "Orium",
					  forwards			= "Cragus Baiux",
					  information		= "Distance from core: 46,000 LY\nType: Noocracy Capital City\nSatellites: 1\nYearly Cycle: 452 local days",
					  population		= "Population: 6 Billion\nUlcans 100%" }
				},
				{ "Cragus",
					new LevelInfo 
					{ system			= "Setovia",
			          backward			= "Setovia",
					  forwards			= "None",
					  information		= "Distance from core: 71,000 LY\nType: Feudal, Mining\nSatellites: 23\nYearly Cycle: 658 local days",
					  population		= "Population: 850 Million\nMutrillians 40%\nCruscats 35%\nShanix 20%\nHutts 5%" }
				},
				{ "Baiux",
					new LevelInfo 
					{ system			= "Setovia",
			          backward			= "Setovia",
					  forwards			= "None",
					  information		= "Distance from core: 63,000 LY\nType: Scientific, Green Economy\nSatellites: 2\nYearly Cycle: 777 local days",
					  population		= "Population: 900 Million\nUlcans 40%\nHumans 35%\nOusters 15%\nOthers 10%" }
				}
			};
		}
		
		public Dictionary<string, Vector2> getCoordinates(string citySystem)
		{
			// The first call builds the cache for all five systems at once; later calls only look
			// one up.
			if (cityCoordinates_==null)
			{
				cityCoordinates_ = new Dictionary<string, Dictionary<string, Vector2>>();
				
				// Each selection screen is created only to read its coordinates, then released
				// through cleanUp(null, null) before the next one is built.
				SelectSentellia sentellia = new SelectSentellia();
				cityCoordinates_["Sentellia"] = sentellia.getCoordinates();
				// Remove returns false rather than throwing when a screen has no "Back" entry.
				cityCoordinates_["Sentellia"].Remove("Back");
				sentellia.cleanUp(null, null);										
				
				SelectNewTandari newTandari = new SelectNewTandari();
				cityCoordinates_["NewTandari"] = newTandari.getCoordinates();
				cityCoordinates_["NewTandari"].Remove("Back");
				newTandari.cleanUp(null, null);										

				SelectHeliopolis heliopolis = new SelectHeliopolis();
				cityCoordinates_["Heliopolis"] = heliopolis.getCoordinates();
				cityCoordinates_["Heliopolis"].Remove("Back");
				heliopolis.cleanUp(null, null);										

				SelectImperialCity imperialCity = new SelectImperialCity();
				cityCoordinates_["ImperialCity"] = imperialCity.getCoordinates();
				cityCoordinates_["ImperialCity"].Remove("Back");
				imperialCity.cleanUp(null, null);										

				SelectSetovia setovia = new SelectSetovia();
				cityCoordinates_["Setovia"] = setovia.getCoordinates();
				cityCoordinates_["Setovia"].Remove("Back");
				setovia.cleanUp(null, null);										
			}
			
			// An unknown system name throws KeyNotFoundException; the returned map is the cached
			// instance itself, so every caller shares it.
			return cityCoordinates_[citySystem];
		}
		
		public string getCurrentSystem()
		{
			// Throws if the player's current city is not a key in levels_.
			return getCitySystem(UserData.Instance.CurrentCity);
		}
		
		public string getCitySystem(string cityName)
		{
			return levels_[cityName].system;
		}
		
		public string getCityInformation(string cityName)
		{
			return levels_[cityName].information;
		}
		
		public string getCityPopulation(string cityName)
		{
			return levels_[cityName].population;
		}
		
		public string getChallengeText(string cityName)
		{
			return challengeTexts_[cityName].challengeText;
		}

		public float getChallengeDistance(string cityName)
		{
			return challengeTexts_[cityName].distance;
		}

		public string getRewardText(string cityName)
		{
			return challengeTexts_[cityName].rewardText;
		}
		
		public bool isCapital(string city)
		{
			// IndexOf is a plain substring search over the list, so the result is true whenever
			// the name occurs anywhere in it; for example, "Heliopolis" is found, while "Harran"
			// gives -1 and false.
			return CAPITAL_CITIES.IndexOf(city)!=-1;
		}
		
		public Reachable isReachable(string city)
		{		
			string currentCity = UserData.Instance.CurrentCity;
			// Indexing throws KeyNotFoundException if the current city has no entry.
			LevelInfo levelInfo= levels_[currentCity];
			
			// The checks run in this order, so a name present in both link strings reports
			// BACKWARD; for example, from Harran, "Heliopolis" is in backward "Xyrgon Heliopolis"
			// and gives BACKWARD, "Tilurium" gives FORWARDS, and "Kugrig" gives UNREACHABLE.
			if (city==currentCity)
				return Reachable.IS_HERE;
			else if (levelInfo.backward.IndexOf(city)!=-1)
				return Reachable.BACKWARD;
			else if (levelInfo.forwards.IndexOf(city)!=-1)
				return Reachable.FORWARDS;
			else
				return Reachable.UNREACHABLE;
		}
		
		public List<string> getCurrentCityLinks()
		{
			string currentCity = UserData.Instance.CurrentCity;
			List<string> result = new List<string>();
			
			// Backward names come first, then forward ones; for example, Setovia gives [Orium,
			// Cragus, Baiux], and because "None" is skipped, Dakur gives only [Daviox].
			string[] backward = levels_[currentCity].backward.Split(' ');
			string[] forwards = levels_[currentCity].forwards.Split(' ');
			
			foreach (string city in backward)
			{
				if (city!="None")
					result.Add(city);
			}
			
			foreach (string city in forwards)
			{
				if (city!="None")
					result.Add(city);
			}
			
			return result;
		}
		
		public List<string> getCityLinks(string systemName)
		{
			// Each link touching a city of the system is returned once as "from to", always in the
			// forward direction; for "Sentellia" the result is Dakur Daviox, Daviox Sentellia,
			// Sentellia Talsius, Talsius Merak and Merak Kribel, and the last of these reaches
			// into NewTandari.
			List<string> result = new List<string>();

			bool found;
			// Once something has been collected, the first city of another system ends the scan,
			// so only the first run of the system's cities in enumeration order counts; in the
			// Sentellia example, reaching Kribel returns the list, and a system with no cities
			// returns an empty list.
			foreach (var level in levels_)
			{
				if (level.Value.system==systemName)
				{
					var levelName = level.Key;
					
					if (level.Value.backward!="None")
					{
						// A backward neighbour X of city L is written as "X L", the same string
						// that X's forward entry produces, so the linear search below drops the
						// repeat.
						foreach (var backward in level.Value.backward.Split(' '))
						{
							found = false;
							foreach (var value in result)
							{
								if (value==backward+" "+levelName)
								{
									found = true;
									break;
								}
							}
							
							if (!found)
							{
								result.Add(backward+" "+levelName);
							}
						}
					}

					if (level.Value.forwards!="None")
					{
						// Cities with several forward neighbours, such as Setovia with "Cragus
						// Baiux", add one pair for each.
						foreach (var forwards in level.Value.forwards.Split(' '))
						{
							found = false;
							foreach (var value in result)
							{
								if (value==levelName+" "+forwards)
								{
									found = true;
									break;
								}
							}
							
							if (!found)
							{
								result.Add(levelName+" "+forwards);
							}
						}
					}
				}
				else if (result.Count>0)
					return result;
			}
			
			return result;
		}
		
		public string grantReward(string city)
		{	
			// The five capital cases grant what their rewardText promises; the other listed cities
			// grant bonus credits or upgrades, and any other name returns an empty string and
			// changes nothing.
			switch(city)
			{
				case "Sentellia":
					UserData.Instance.ExtraAccelerationUpgradeLevel += 1;
					return "Congratulations! The city of Sentellia awards you with an acceleration upgrade.";
					
				case "NewTandari":
					// Credits go through addCredits, while upgrades increment the UserData level
					// properties directly.
					UserData.Instance.addCredits(1000);
					return "Well done! The city of New Tandari awards you with 1000 credits.";
					
				case "Heliopolis":
					UserData.Instance.ExtraDexterityUpgradeLevel += 1;
					return "Superb piloting! The mayor of Helipolis awards you with a dexterity upgrade.";
					
				case "ImperialCity":
					UserData.Instance.ExtraBoostUpgradeLevel += 1;
					return "Congratulations! Imperial City awards you with a boost upgrade to improve your times.";
					
				case "Setovia":
					UserData.Instance.ExtraDensityUpgradeLevel += 1;
					return "Impressive! The city of Setovia awards you with a density upgrade to help you against those barriers.";
					
				case "Talsius":
					UserData.Instance.addCredits(400);
					return "As a bonus for your swift progression, a Dakur Technology representative rewards you with 400 credits.";
				
				case "Abaris":
					UserData.Instance.ExtraBoostUpgradeLevel += 1;
					return "You are greeted by a Dakur Technology representative who rewards you with an extra boost upgrade.";
				
				case "Harran":
					UserData.Instance.ExtraDensityUpgradeLevel += 1;
					return "A shadowy figure calls you to one side and rewards you with a density upgrade on behalf of Dakur Technology.";
				
				case "Karistos":
					UserData.Instance.addCredits(600);
					return "With a handshake and nod of approval, a Dakur Technology representative rewards you with 600 credits.";
					
				case "Cragus":
					UserData.Instance.ExtraDexterityUpgradeLevel += 1;
					return "You are congratulated on great work by a Dakur Technology representative and rewarded with a dexterity upgrade.";
					
				default:
					return "";
			}
		}
	}
	
}
