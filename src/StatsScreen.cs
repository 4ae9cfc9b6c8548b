/*
 * Fills the stats screen's text fields once, in Start. It reads totals from GameStatsOverall and a
 * few values from EncryptionTelsavan, and works out per-play averages by dividing totals by the
 * play count. Two helper methods format seconds as hours:minutes:seconds, sharing the timeSpan
 * field as scratch space. When there have been no plays, every field shows a literal zero instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StatsScreen : MonoBehaviour
{
	/// <summary>
	/// Scratch value overwritten by each display helper; nothing reads it between calls.
	/// </summary>
	private TimeSpan timeSpan;
	public Text totalPlaytime;

	public Text highscoreText;
	public Text distanceRun;
	public Text peopleBucked;
	public Text coinsCollected;
	public Text highestCombo;
	public Text cratesBroken;
	public Text woodenFenceBroken;
	public Text metalFenceBroken;
	public Text laddersBroken;
	public Text singleRunDistance;
	public Text singleRunBucked;
	public Text singleRunCoinsCollected;
	public Text totalPowerupsCollected;
	
	public Text averageCoinsCollected;
	public Text averageMetresRun;
	public Text averagePeopleBucked;
	public Text averageObjectsBroken;
	public Text averageTimePerTry;

	public Text totalNumberOfPlays;

	private void Start ()
	{
		GameStatsOverall stats = GameStatsOverall._thisGameStats;
		// The guard keeps the averages below from dividing by a zero play count.
		if (stats.TotalNumberOfPlays > 0)
		{
			// The "###,###,…" custom format groups digits in threes, so 1234567 prints as
			// "1,234,567". A value of zero prints as an empty string, because # shows only
			// significant digits.
			averageCoinsCollected.text = (stats.SpoolReturnType / stats.TotalNumberOfPlays).ToString("###,###,###,###,###,###");
			averageMetresRun.text = (stats.TotalMetresRun / stats.TotalNumberOfPlays).ToString("###,###,###,###,###,###");
			averagePeopleBucked.text = (stats.TotalPeopleBucked / stats.TotalNumberOfPlays).ToString("###,###,###,###,###,###");
            averageObjectsBroken.text = ((stats.BrokeCrate + stats.BrokeLadder + stats.BrokeMetalFence + stats.BrokeWoodenFence) / stats.TotalNumberOfPlays).ToString("###,###,###,###,###,###");
			
            // The trailing ".##" adds up to two decimal places, only when they are non-zero:
            // 1500.5 prints as "1,500.5" and 1500 as "1,500".
            highscoreText.text = EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard",false).ToString("###,###,###,###,###,###.##");
			distanceRun.text = stats.TotalMetresRun.ToString("###,###,###,###,###,###");
			peopleBucked.text = stats.TotalPeopleBucked.ToString("###,###,###,###,###,###");
			coinsCollected.text = stats.TotalCoinsEarnedOverLifetime.ToString("###,###,###,###,###,###");
			highestCombo.text = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HighestCombo").ToString("###,###,###,###,###,###");
			cratesBroken.text = stats.BrokeCrate.ToString("###,###,###,###,###,###");
			woodenFenceBroken.text = stats.BrokeWoodenFence.ToString("###,###,###,###,###,###");
			laddersBroken.text = stats.BrokeLadder.ToString("###,###,###,###,###,###");
			singleRunDistance.text = stats.BestSingleRun.ToString("###,###,###,###,###,###");
			singleRunBucked.text = stats.BestSingleTotalPeopleBucked.ToString("###,###,###,###,###,###");
			singleRunCoinsCollected.text = stats.BestSingleCoinsEarned.ToString("###,###,###,###,###,###");
			metalFenceBroken.text = stats.BrokeMetalFence.ToString("###,###,###,###,###,###");
			// Zero is written out as "0" because the # format would otherwise leave the field
			// blank.
			totalPowerupsCollected.text = stats.TotalPowerupsCollected == 0 ? "0" : stats.TotalPowerupsCollected.ToString("###,###,###,###,###,###");
			totalNumberOfPlays.text = stats.TotalNumberOfPlays.ToString("###,###,###,###,###,###");
			DisplayAverageTimePerTry();
			DisplayTotalTimePlayed();
		}
		else
		{
			// With no plays recorded, the stored values are never read and every field is set to a
			// literal "0" or "0:00:00".
			averageCoinsCollected.text = "0";
			averageMetresRun.text = "0";
			averagePeopleBucked.text = "0";
			averageObjectsBroken.text = "0";
			
			highscoreText.text = "0";
			distanceRun.text = "0";
			peopleBucked.text = "0";
			coinsCollected.text = "0";
			highestCombo.text = "0";
			cratesBroken.text = "0";
			woodenFenceBroken.text = "0";
			laddersBroken.text = "0";
			singleRunDistance.text = "0";
			singleRunBucked.text = "0";
			singleRunCoinsCollected.text = "0";
			metalFenceBroken.text = "0";
			totalPowerupsCollected.text = "0";
			totalNumberOfPlays.text = "0";
			totalPlaytime.text = "0:00:00";
			averageTimePerTry.text = "0:00:00";
		}
	}

	private void DisplayTotalTimePlayed()
	{
		timeSpan = TimeSpan.FromSeconds(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalSecondsPlayed"));
		// Hours come from TotalHours rather than Hours, so they are not capped at 24. For example,
		// 90061 seconds shows as "25:01:01".
		string elapsedTime = Math.Floor(timeSpan.TotalHours).ToString("f0");
		elapsedTime += ":" + string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
		totalPlaytime.text = elapsedTime;
	}

	private void DisplayAverageTimePerTry()
	{
		// This checks the encrypted play count, not stats.TotalNumberOfPlays. If that count is
		// zero, the average-time field keeps whatever text it already had. Example: 3600 seconds
		// over 4 plays gives 900 seconds, shown as "0:15:00".
		if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalNumberOfPlays") > 0)
		{
			timeSpan = TimeSpan.FromSeconds(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalSecondsPlayed") / EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalNumberOfPlays"));
			string perPlayerTime = Math.Floor(timeSpan.TotalHours).ToString("f0");
			perPlayerTime += ":" + string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
			averageTimePerTry.text = perPlayerTime;
		}
	}
}
