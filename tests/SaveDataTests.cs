/*
 * Checks that the save file keeps every public property of UserData.SerializeData, and that link
 * data written in one process can be read in another. The first test fills each property by
 * reflection with a value unlike its default, saves, swaps in a fresh instance, loads, and
 * compares every property. The second test saves two link values, then runs this same assembly
 * under dotnet. Program.Main in that child process loads the save and prints the values, and the
 * parent compares the printed text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Xunit;

namespace galdanix.Tests
{
	public class SaveDataTests
	{
		[Fact]
		public void TheSaveKeepsEveryKindOfValueItHolds()
		{
			UserData.SerializeData data = new UserData.SerializeData();
			// n counts properties in order, so each number is distinct: if the third property is
			// an int it gets 1003, and if it is a float it gets 3.25.
			int n = 0;
			foreach (PropertyInfo property in typeof(UserData.SerializeData).GetProperties())
			{
				Type type = property.PropertyType;
				n++;
				if (type == typeof(int)) property.SetValue(data, 1000 + n);
				else if (type == typeof(uint)) property.SetValue(data, (uint)n);
				else if (type == typeof(float)) property.SetValue(data, n + 0.25f);
				else if (type == typeof(bool)) property.SetValue(data, !(bool)property.GetValue(data));
				else if (type == typeof(string)) property.SetValue(data, "Harran");
				else if (type.IsEnum) property.SetValue(data, Enum.GetValues(type).GetValue(Enum.GetValues(type).Length - 1));
				else if (type.IsGenericType) ((IDictionary)property.GetValue(data)).Add(type.GetGenericArguments()[0] == typeof(string) ? (object)"Abaris" : (object)(-n), type.GetGenericArguments()[1] == typeof(bool) ? (object)true : (object)(n * 1.5f));
				else throw new Exception("a kind of value this test doesn't know: " + property.Name);
			}
			UserData.Instance.ActualData = data;
			SaveDataUtility.Instance.saveData();
			// The fresh instance means the NotSame check and the comparisons below can only pass
			// if the values came back from the file.
			UserData.Instance.ActualData = new UserData.SerializeData();
			SaveDataUtility.Instance.loadData();

			Assert.Equal(SaveDataUtility.SaveDataStatus.STATUS_LOAD_SUCCESS, SaveDataUtility.Instance.Status);
			UserData.SerializeData loaded = UserData.Instance.ActualData;
			Assert.NotSame(data, loaded);
			foreach (PropertyInfo property in typeof(UserData.SerializeData).GetProperties())
				Assert.Equal(property.GetValue(data), property.GetValue(loaded));
		}

		[Fact]
		public void ALinkTimeIsFoundByAnotherProcess()
		{
			Game.newSave();
			UserData.Instance.setCityLinkTime("Dakur", "Daviox", 31.5f);
			UserData.Instance.setCityLinkGold("Sentellia", "Talsius", true);
			SaveDataUtility.Instance.saveData();

			// Each link is asked for with its two cities in the opposite order to the set calls,
			// so the expected "31.5 True" also requires lookups to match either order.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", Assembly.GetExecutingAssembly().Location + " Daviox Dakur Talsius Sentellia");
			start.RedirectStandardOutput = true;
			using (Process second = Process.Start(start))
			{
				// Output is read to the end before WaitForExit, as redirected output needs, so the
				// child cannot block on a full pipe.
				string output = second.StandardOutput.ReadToEnd().Trim();
				second.WaitForExit();
				Assert.Equal("31.5 True", output);
			}
		}
	}

	static class Program
	{
		// `dotnet galdanix.Tests.dll FROM TO FROM2 TO2`: a second process, with its own string hashes, reads the
		// save and prints the first link's time and whether the second link is gold
		static int Main(string[] args)
		{
			SaveDataUtility.Instance.loadData();
			// Invariant culture makes 31.5 print with a dot on any machine, and the bool prints as
			// True or False.
			Console.WriteLine(UserData.Instance.getCityLinkTime(args[0], args[1]).ToString(CultureInfo.InvariantCulture) + " " + UserData.Instance.getCityLinkGold(args[2], args[3]));
			return 0;
		}
	}
}
