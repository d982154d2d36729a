/*
 * Holds one player's settings and saved progress, with scores kept per map in mapsSave and older
 * per-user arrays that UpdateVersion moves into map 0. The Completed* methods send a GameAnalytics
 * progression event and keep a new score only when it beats the stored one. After keeping it they
 * save through SaveLoad, then compare GetNumLevel from before and after the change to report an
 * unlock. GetNumStars folds every map's scores into one weighted total, which GetNumPiece,
 * GetPercentToNextPiece and GetNumLevel place against threshold tables in Globals. GetName returns
 * the name reversed when any code point passes the IsRandALCat table test.
 */
using System;
using GameAnalyticsSDK;

/// <summary>
/// Marked serializable, so serializers that honour the attribute can write the public fields.
/// numVersion and UpdateVersion let an object filled in an older field layout be brought to the
/// per-map layout.
/// </summary>
[System.Serializable]
public class User
{
    /// <summary>
    /// Layout version of this object. The named constructor copies Globals.numVersion into it, and
    /// UpdateVersion migrates only when the value is below 22, then sets it to 22.
    /// </summary>
    public int numVersion;
    /// <summary>
    /// Display name, read through GetName, which may hand it back reversed.
    /// </summary>
    public string name;
    /// <summary>
    /// Older per-user star grid, indexed [package][level]. UpdateVersion copies it into
    /// mapsSave[0]; neither constructor allocates it.
    /// </summary>
    public int[][] stars;
    /// <summary>
    /// Older per-package time-trial scores, copied into mapsSave[0].timeTrial by UpdateVersion;
    /// neither constructor allocates it.
    /// </summary>
    public int[] timeTrial;
    /// <summary>
    /// Current progress store, one MapSave per map index, each holding stars[package][level],
    /// timeTrial[package] and playChess[package]. Every scoring and counting method indexes into it
    /// by map number, so it must be filled before any of them runs.
    /// </summary>
    public MapSave[] mapsSave;

    /// <summary>
    /// Older per-package chess scores. Unlike stars and timeTrial, its initializer gives it a
    /// zeroed array of Globals.numPackages entries under either constructor.
    /// </summary>
    public int[] playChess = new int[Globals.numPackages];
    /// <summary>
    /// Set to 0 by the named constructor; GetNumPiece works from the weighted star total and does
    /// not read this field.
    /// </summary>
    public int pieces;
    public int language;
    public int currentSprites;
    /// <summary>
    /// Sound and music default to on through their initializers, so even the parameterless
    /// constructor leaves both true.
    /// </summary>
    public bool soundOn = true;
    public bool musicOn = true;
    /// <summary>
    /// Set true only by the named constructor; the parameterless one leaves it false.
    /// </summary>
    public bool firstTime;
    /// <summary>
    /// Read by CheckUnlockPackage, which reports it divided by 60. The named constructor starts it
    /// at 0.
    /// </summary>
    public float timePlayed;
    public bool autoOn;

    /// <summary>
    /// Set in this class only by CodeRight, which saves right after.
    /// </summary>
    public bool fullVersion;


    /// <summary>
    /// Leaves every field at its default or initializer value, so name, mapsSave, stars and
    /// timeTrial stay null. Every scoring method reads mapsSave and would throw a
    /// NullReferenceException until it is assigned, for example by UpdateVersion.
    /// </summary>
    public User()
    {
    }

	/// <summary>
	/// Builds a fresh user at the current layout version with a zeroed per-map store:
	/// Globals.numMaps MapSave entries, each sized by Globals.numPackages and
	/// Globals.numLevelsInPackage. Because numVersion comes from Globals.numVersion, UpdateVersion
	/// migrates such an object only when that value is below 22.
	/// </summary>
	public User(string name="No name")
	{
        this.numVersion = Globals.numVersion;
        this.soundOn = true;
        this.timePlayed = 0;
        this.firstTime = true;
		this.name = name;
		this.pieces = 0; 
		this.language = 1;
		// One slot per map; each slot is filled with a new MapSave in the loop below before any
		// array inside it is touched.
		this.mapsSave = new MapSave[Globals.numMaps];
		
		for(int j=0;j<Globals.numMaps;j++){
			this.mapsSave[j] = new MapSave();
			// Jagged array: one row per package, and each row gets Globals.numLevelsInPackage
			// level entries just below.
			this.mapsSave[j].stars = new int[Globals.numPackages][];
			
			for(int i = 0;i<this.mapsSave[j].stars.Length;i++)
			{
				this.mapsSave[j].stars[i] = new int[Globals.numLevelsInPackage];
				// Every row is created with the same length, so bounding by row 0 also covers row
				// i.
				for(int k=0;k<this.mapsSave[j].stars[0].Length;k++)
				{
					this.mapsSave[j].stars[i][k]=0;
				}
			}

			// One time-trial score per package, starting at 0.
			this.mapsSave[j].timeTrial = new int[Globals.numPackages];
			for(int i = 0;i<this.mapsSave[j].timeTrial.Length;i++)
				{
					this.mapsSave[j].timeTrial[i]=0;
				}
			// One chess score per package, starting at 0.
			this.mapsSave[j].playChess = new int[Globals.numPackages];
			for(int i = 0;i<this.mapsSave[j].playChess.Length;i++)
				{
					this.mapsSave[j].playChess[i]=0;
				}
		}	
		
	}

	/// <summary>
	/// Moves an object stored under a layout below 22 into the per-map store. It discards any
	/// existing mapsSave, builds a zeroed one shaped like the named constructor's, and copies the
	/// user's own arrays into map 0; every other map stays at zero. A second call does nothing,
	/// because numVersion is already 22.
	/// </summary>
	public void UpdateVersion()
	{
		// Version 22 and above is left untouched, including any Globals.numVersion the named
		// constructor wrote.
		if(numVersion<22){
			numVersion = 22;
			// The new store replaces mapsSave outright, so any per-map data already present is
			// dropped.
			this.mapsSave = new MapSave[Globals.numMaps];
			// Same zeroed shape per map as in the named constructor:
			// stars[numPackages][numLevelsInPackage], timeTrial[numPackages] and
			// playChess[numPackages].
			for(int j=0;j<Globals.numMaps;j++){
				this.mapsSave[j] = new MapSave();
				this.mapsSave[j].stars = new int[Globals.numPackages][];
				
				for(int i = 0;i<this.mapsSave[j].stars.Length;i++)
				{
					this.mapsSave[j].stars[i] = new int[Globals.numLevelsInPackage];
					// All rows share one length, so row 0 bounds every row here as well.
					for(int k=0;k<this.mapsSave[j].stars[0].Length;k++)
					{
						this.mapsSave[j].stars[i][k]=0;
					}
				}

				this.mapsSave[j].timeTrial = new int[Globals.numPackages];
				for(int i = 0;i<this.mapsSave[j].timeTrial.Length;i++)
					{
						this.mapsSave[j].timeTrial[i]=0;
					}
				this.mapsSave[j].playChess = new int[Globals.numPackages];
				for(int i = 0;i<this.mapsSave[j].playChess.Length;i++)
					{
						this.mapsSave[j].playChess[i]=0;
					}
			}
			// Before version 22 the one map's progress was kept in the user's own arrays.
			for(int i = 0;i<stars.Length;i++)
				Array.Copy(stars[i], this.mapsSave[0].stars[i], stars[i].Length);
			// Array.Copy throws instead of truncating, so each older array must be non-null and no
			// longer than its map-0 target. A shorter one fills only the leading entries and
			// leaves the rest at 0.
			Array.Copy(timeTrial, this.mapsSave[0].timeTrial, timeTrial.Length);
			// Chess scores go to map 0 as well, so all three older stores end up there and the
			// other maps start empty.
			Array.Copy(playChess, this.mapsSave[0].playChess, playChess.Length);
		}
	}

	/// <summary>
	/// Records a level result for map numMap, package numLevelPackage and level numLevel. The
	/// progression event goes out on every call. The stored stars and the save change only on a
	/// strict improvement, so replaying a 3-star level for 2 stars keeps 3 and saves nothing.
	/// Indices out of range for mapsSave make the array access throw.
	/// </summary>
	public void CompletedLevel(int numMap, int numLevelPackage, int numLevel, int numStars){
		// The id parts come from the static Levels.numMap, Game.numLevelPackage and Game.numLevel,
		// with "D2" padding to two digits. For example, package 3 and level 7 give "<map>:03" and
		// "07", and numStars is passed as the score.
		GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,"level",Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"),Game.numLevel.ToString("D2"),numStars);
		// Strict greater-than, so an equal score counts as no change and nothing below runs.
		if(numStars>mapsSave[numMap].stars[numLevelPackage][numLevel])
		{
			// The level has to be read before the write, because GetNumLevel recomputes from the
			// stored scores. Reading it afterwards would make before and after equal, and
			// CheckUnlockPackage would never report.
			int numLevelBeforeS = GetNumLevel();
			// Only this one entry changes; every other level keeps its stored score.
			this.mapsSave[numMap].stars[numLevelPackage][numLevel] = numStars;
			// The change is saved as soon as it is made, before the unlock check runs.
			SaveLoad.Save();
			CheckUnlockPackage(numLevelBeforeS);
		}
	}

	/// <summary>
	/// Same flow as CompletedLevel for the single time-trial score of a package. In GetNumStars
	/// each point of this score weighs 3 times a level star.
	/// </summary>
	public void CompletedTimeTrial(int numMap, int numLevelPackage, int numStars){
		// Event type "test" with only the map and the padded package number in the id, plus
		// numStars as the score.
		GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,"test",Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"),numStars);
		// Kept only when strictly higher than the stored time-trial score for this package.
		if(numStars>mapsSave[numMap].timeTrial[numLevelPackage])
		{
			// As in CompletedLevel, the level is captured before the score changes so that an
			// unlock can be seen.
			int numLevelBeforeS = GetNumLevel();
			this.mapsSave[numMap].timeTrial[numLevelPackage] = numStars;
			SaveLoad.Save();
			CheckUnlockPackage(numLevelBeforeS);
		}
	}

	/// <summary>
	/// Same flow for the per-package chess score. Its points weigh 10 in GetNumStars, and a stored
	/// value of exactly 3 counts as a cup in GetNumCupsInMap.
	/// </summary>
	public void CompletedPlayChess(int numMap, int numLevelPackage, int numStars){
		GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,"playChess",Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"),numStars);
		// Kept only when strictly higher than the stored chess score for this package.
		if(numStars>mapsSave[numMap].playChess[numLevelPackage])
		{
			// Captured before the write, for the same before-and-after comparison as the other
			// Completed* methods.
			int numLevelBeforeS = GetNumLevel();
			this.mapsSave[numMap].playChess[numLevelPackage] = numStars;
			SaveLoad.Save();
			CheckUnlockPackage(numLevelBeforeS);
		}
	}


	/// <summary>
	/// Compares the level taken before a score change with a fresh GetNumLevel, and only a rise
	/// sends a design event named with the new level in two digits. For example, going from 2 to 3
	/// sends "User:UnlockedPackage03" with timePlayed / 60 as its value. A jump over several levels
	/// sends one event, for the highest level reached.
	/// </summary>
	private void CheckUnlockPackage(int tempLevel){
		int newNumLevels =  GetNumLevel();
		if(tempLevel < newNumLevels){
			GameAnalytics.NewDesignEvent("User:UnlockedPackage"+newNumLevels.ToString("D2"), timePlayed / 60f);
		}
	}

	/// <summary>
	/// Weighted total over all maps: each entry of map i is multiplied by 2^i, with level stars
	/// weighing 1, time-trial scores 3 and chess scores 10. For example, map 0 with 5 stars, a
	/// time-trial score of 2 and a chess score of 1 gives 5 + 6 + 10 = 21, and the same scores in
	/// map 1 give 42. All piece and level thresholds are checked against this number, so changing a
	/// weight shifts both.
	/// </summary>
	public int GetNumStars()
	{
		int temp = 0;
		for(int i=0;i<this.mapsSave.Length;i++){
			MapSave mapSave = this.mapsSave[i];
			// Walks every package row and then every level in it, so the layout of the jagged
			// array does not matter to the sum.
			foreach(int[] levelPackage in mapSave.stars)
			{
				foreach(int level in levelPackage)
				{
					// Math.Pow returns a double that is cast to int. Powers of two up to 2^30 are
					// exact doubles, so the factor is exact in that range.
					temp = temp + level*(int)Math.Pow(2,i);
				}
			}
			foreach(int level in mapSave.timeTrial)
				{
					// Each time-trial point weighs 3 before the map factor.
					temp = temp + level*3*(int)Math.Pow(2,i);
				}
			foreach(int level in mapSave.playChess)
				{
					// Each chess point weighs 10 before the map factor.
					temp = temp + level*10*(int)Math.Pow(2,i);
				}
		}
		return temp;
	}

	/// <summary>
	/// Unweighted sum of level stars in one map. Unlike GetNumStars, it leaves out the time-trial
	/// and chess scores and applies no map factor.
	/// </summary>
	internal int GetNumStarsInMap(int numMap) {
		MapSave mapSave = this.mapsSave[numMap];
		int temp = 0;
			foreach(int[] levelPackage in mapSave.stars)
			{
				foreach(int level in levelPackage)
				{
					temp = temp + level;
				}
			}
		return temp;
	}

	/// <summary>
	/// For one map, counts packages whose chess score is exactly 3 and packages whose time-trial
	/// score equals Globals.TimeTrialNumProblems, so each package adds at most 2. Scores below
	/// those exact values add nothing.
	/// </summary>
	internal int GetNumCupsInMap(int numMap) {
		MapSave mapSave = this.mapsSave[numMap];
		int temp = 0;
			foreach(int level in mapSave.playChess)
			{
				// Exact match only, so a chess score of 2 adds no cup.
				if (level==3)
					temp++;
			}
			foreach(int level in mapSave.timeTrial)
				{
					// Also an exact match, against the time-trial count taken from Globals.
					if (level==Globals.TimeTrialNumProblems)
					temp++;
				}
		return temp;
	}

	/// <summary>
	/// Places the weighted total in Globals.starsForPieces by a linear scan. With an ascending
	/// table it returns the index of the last entry not above the total. For example, with a table
	/// {0, 10, 30} and 15 stars, indices 0 and 1 pass and 15 &lt; 30 at index 2 returns 1; a total
	/// of exactly 10 returns 1 at the equality test.
	/// </summary>
	public int GetNumPiece()
	{
		int stars = GetNumStars();
		for(int i = 0; i<Globals.starsForPieces.Length;i++){
			if(stars<Globals.starsForPieces[i]){
				// A total below entry 0 returns -1.
				return i-1;
			}
			// Reaching a threshold exactly counts as having that piece.
			if(stars==Globals.starsForPieces[i]){
				return i;
			}
		}
		// A total above every entry returns the fixed 5.
		return 5;

	}

	/// <summary>
	/// Gives the fraction of the way from the current piece threshold to the next one. With
	/// thresholds 10 and 30 and a total of 15, that is (15 - 10) / (30 - 10) = 0.25. At the last
	/// index of the table it returns 1.
	/// </summary>
	public float GetPercentToNextPiece()
	{
		int stars = GetNumStars();
		int pieces = GetNumPiece();
		// The last index of the table has no next threshold to divide by, so it reports full
		// progress.
		if(pieces == Globals.starsForPieces.Length-1){
			return 1;
		}else{
			// Multiplying by 1f makes the division floating point; integer division would give 0
			// for every total below the next threshold.
			return 1f*(stars-Globals.starsForPieces[pieces])/(Globals.starsForPieces[pieces+1]-Globals.starsForPieces[pieces]);
		}
	}

	/// <summary>
	/// Same scan as GetNumPiece over Globals.starsForLevels: an exact match returns its index, and
	/// a total between entries returns the lower index. A total below entry 0 returns -1, and one
	/// above every entry returns 9. The Completed* methods compare this value before and after a
	/// score change to detect an unlock.
	/// </summary>
	public int GetNumLevel()
	{
		int stars = GetNumStars();
		for(int i = 0; i<Globals.starsForLevels.Length;i++){
			if(stars<Globals.starsForLevels[i]){
				return i-1;
			}
			if(stars==Globals.starsForLevels[i]){
				return i;
			}
		}
		return 9;
	}

    /// <summary>
    /// Returns name as stored, or with its UTF-16 chars in reverse order when any code point passes
    /// IsRandALCat. name must be non-null here, because the check reads its Length.
    /// </summary>
    internal String GetName()
    {
        if (IsAnyCharacterRightToLeft(name))
            return Reverse(name);
        else
            return name;

    }

    /// <summary>
    /// Reverses char by char, so "abc" becomes "cba"; null returns null and an empty string comes
    /// back empty.
    /// </summary>
    private String Reverse(String text)
    {
        if (text == null) return null;

        char[] array = text.ToCharArray();
        System.Array.Reverse(array);
        return new String(array);
    }

    /// <summary>
    /// Scans by code point and returns true at the first one that passes IsRandALCat. An empty
    /// string returns false without testing anything.
    /// </summary>
    private static bool IsAnyCharacterRightToLeft(string s)
    {
        int i = 0;

        // Go one "character" at a time.
        while (i < s.Length)
        {
            // Char.ConvertToUtf32 joins a surrogate pair at i into one value, and the step of 2
            // below skips its low half so that half is never tested alone. It throws on a lone
            // surrogate, so s has to be well-formed UTF-16.
            int utf32 = Char.ConvertToUtf32(s, i);

            if (IsRandALCat(utf32))
                return true;
            else
                i += Char.IsSurrogatePair(s, i) ? 2 : 1;
        }


        return false;
    }

    /// <summary>
    /// Table test on a code point: true when c equals one of the listed values or falls in one of
    /// the listed inclusive ranges, all between 1470 and 68479. The nested chain tries each entry
    /// in ascending order and sets q at the first match. The entries do not overlap, so their order
    /// does not change the result.
    /// </summary>
    private static bool IsRandALCat(int c)
    {
        int q = 0;
        // Anything outside 1470..68479 fails here without entering either chain.
        if (c >= 1470 && c <= 68479)
        {
            // Lower chain, covering 1470..2142.
            if (c <= 2142)
            {
                if (c == 1470)
                {
                    q = 1;
                }
                else
                {
                    if (c == 1472)
                    {
                        q = 1;
                    }
                    else
                    {
                        if (c == 1475)
                        {
                            q = 1;
                        }
                        else
                        {
                            if (c == 1478)
                            {
                                q = 1;
                            }
                            else
                            {
                                // Ranges include both ends, so 1488 and 1514 both match.
                                if (1488 <= c && c <= 1514)
                                {
                                    q = 1;
                                }
                                else
                                {
                                    if (1520 <= c && c <= 1524)
                                    {
                                        q = 1;
                                    }
                                    else
                                    {
                                        if (c == 1544)
                                        {
                                            q = 1;
                                        }
                                        else
                                        {
                                            if (c == 1547)
                                            {
                                                q = 1;
                                            }
                                            else
                                            {
                                                if (c == 1549)
                                                {
                                                    q = 1;
                                                }
                                                else
                                                {
                                                    if (c == 1563)
                                                    {
                                                        q = 1;
                                                    }
                                                    else
                                                    {
                                                        if (1566 <= c && c <= 1610)
                                                        {
                                                            q = 1;
                                                        }
                                                        else
                                                        {
                                                            if (1645 <= c && c <= 1647)
                                                            {
                                                                q = 1;
                                                            }
                                                            else
                                                            {
                                                                if (1649 <= c && c <= 1749)
                                                                {
                                                                    q = 1;
                                                                }
                                                                else
                                                                {
                                                                    if (1765 <= c && c <= 1766)
                                                                    {
                                                                        q = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (1774 <= c && c <= 1775)
                                                                        {
                                                                            q = 1;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (1786 <= c && c <= 1805)
                                                                            {
                                                                                q = 1;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (c == 1808)
                                                                                {
                                                                                    q = 1;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (1810 <= c && c <= 1839)
                                                                                    {
                                                                                        q = 1;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (1869 <= c && c <= 1957)
                                                                                        {
                                                                                            q = 1;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (c == 1969)
                                                                                            {
                                                                                                q = 1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (1984 <= c && c <= 2026)
                                                                                                {
                                                                                                    q = 1;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (2036 <= c && c <= 2037)
                                                                                                    {
                                                                                                        q = 1;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (c == 2042)
                                                                                                        {
                                                                                                            q = 1;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (2048 <= c && c <= 2069)
                                                                                                            {
                                                                                                                q = 1;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (c == 2074)
                                                                                                                {
                                                                                                                    q = 1;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (c == 2084)
                                                                                                                    {
                                                                                                                        q = 1;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (c == 2088)
                                                                                                                        {
                                                                                                                            q = 1;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (2096 <= c && c <= 2110)
                                                                                                                            {
                                                                                                                                q = 1;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (2112 <= c && c <= 2136)
                                                                                                                                {
                                                                                                                                    q = 1;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // Last entry of the lower chain. A value that sits
                                                                                                                                    // between entries, such as 1471, falls through with
                                                                                                                                    // q still 0.
                                                                                                                                    if (c == 2142)
                                                                                                                                    {
                                                                                                                                        q = 1;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Above 2142, 8207 is the only value accepted below 64285, so everything from 2143
                // to 64284 except 8207 returns false.
                if (c == 8207)
                {
                    q = 1;
                }
                else
                {
                    // Upper chain, covering 64285..68479, tried in ascending order like the lower
                    // one.
                    if (c >= 64285)
                    {
                        if (c == 64285)
                        {
                            q = 1;
                        }
                        else
                        {
                            if (64287 <= c && c <= 64296)
                            {
                                q = 1;
                            }
                            else
                            {
                                if (64298 <= c && c <= 64310)
                                {
                                    q = 1;
                                }
                                else
                                {
                                    if (64312 <= c && c <= 64316)
                                    {
                                        q = 1;
                                    }
                                    else
                                    {
                                        if (c == 64318)
                                        {
                                            q = 1;
                                        }
                                        else
                                        {
                                            if (64320 <= c && c <= 64321)
                                            {
                                                q = 1;
                                            }
                                            else
                                            {
                                                if (64323 <= c && c <= 64324)
                                                {
                                                    q = 1;
                                                }
                                                else
                                                {
                                                    if (64326 <= c && c <= 64449)
                                                    {
                                                        q = 1;
                                                    }
                                                    else
                                                    {
                                                        if (64467 <= c && c <= 64829)
                                                        {
                                                            q = 1;
                                                        }
                                                        else
                                                        {
                                                            if (64848 <= c && c <= 64911)
                                                            {
                                                                q = 1;
                                                            }
                                                            else
                                                            {
                                                                if (64914 <= c && c <= 64967)
                                                                {
                                                                    q = 1;
                                                                }
                                                                else
                                                                {
                                                                    if (65008 <= c && c <= 65020)
                                                                    {
                                                                        q = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (65136 <= c && c <= 65140)
                                                                        {
                                                                            q = 1;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (65142 <= c && c <= 65276)
                                                                            {
                                                                                q = 1;
                                                                            }
                                                                            else
                                                                            {
                                                                                // Entries above 65535 can only come from a surrogate
                                                                                // pair, which IsAnyCharacterRightToLeft combines
                                                                                // before calling.
                                                                                if (67584 <= c && c <= 67589)
                                                                                {
                                                                                    q = 1;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (c == 67592)
                                                                                    {
                                                                                        q = 1;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (67594 <= c && c <= 67637)
                                                                                        {
                                                                                            q = 1;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (67639 <= c && c <= 67640)
                                                                                            {
                                                                                                q = 1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (c == 67644)
                                                                                                {
                                                                                                    q = 1;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (67647 <= c && c <= 67669)
                                                                                                    {
                                                                                                        q = 1;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (67671 <= c && c <= 67679)
                                                                                                        {
                                                                                                            q = 1;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (67840 <= c && c <= 67867)
                                                                                                            {
                                                                                                                q = 1;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (67872 <= c && c <= 67897)
                                                                                                                {
                                                                                                                    q = 1;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (c == 67903)
                                                                                                                    {
                                                                                                                        q = 1;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (c == 68096)
                                                                                                                        {
                                                                                                                            q = 1;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (68112 <= c && c <= 68115)
                                                                                                                            {
                                                                                                                                q = 1;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (68117 <= c && c <= 68119)
                                                                                                                                {
                                                                                                                                    q = 1;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (68121 <= c && c <= 68147)
                                                                                                                                    {
                                                                                                                                        q = 1;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (68160 <= c && c <= 68167)
                                                                                                                                        {
                                                                                                                                            q = 1;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (68176 <= c && c <= 68184)
                                                                                                                                            {
                                                                                                                                                q = 1;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (68192 <= c && c <= 68223)
                                                                                                                                                {
                                                                                                                                                    q = 1;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (68352 <= c && c <= 68405)
                                                                                                                                                    {
                                                                                                                                                        q = 1;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (68416 <= c && c <= 68437)
                                                                                                                                                        {
                                                                                                                                                            q = 1;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (68440 <= c && c <= 68466)
                                                                                                                                                            {
                                                                                                                                                                q = 1;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                // Last entry; it ends at the outer bound 68479.
                                                                                                                                                                if (68472 <= c && c <= 68479)
                                                                                                                                                                {
                                                                                                                                                                    q = 1;
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        // q is only ever set to 1 on a match, so it serves as the boolean result.
        return (q == 1);

    }

    /// <summary>
    /// Unweighted star sum for one package of one map; for example, level stars {3, 2, 0} give 5.
    /// The package's time-trial and chess scores are not counted.
    /// </summary>
    internal int GetNumStarsInPackage(int numMap, int numPackage) {
        int[] levelPackage = this.mapsSave[numMap].stars[numPackage];
		int temp = 0;
		foreach(int level in levelPackage)
		{
			temp = temp + level;
		}
		
		return temp;
	}

    /// <summary>
    /// Turns on fullVersion and saves at once through SaveLoad; nothing in this class sets it back
    /// to false.
    /// </summary>
    internal void CodeRight() {
        fullVersion = true;
        SaveLoad.Save();
    }
}
