/*
 * Holds a match's formation name and lineup, with a way to blank lineup slots for users no longer
 * in the club. BaseFormationProbable adds times and counts, set through snake_case names.
 */
using System;
using System.Collections.Generic;

public class BaseFormationData
{
    public string matchID;
    public string formation;
    public List<string> lineup;

    public string match_id {
        set{this.matchID = value;}
    }

    /// <summary>
    /// Replaces every lineup entry not found in members with an empty string. A null lineup is left
    /// untouched, and members must be non-null once lineup has entries.
    /// </summary>
    public void cleanMembers (List<string> members) {
        if (this.lineup!=null) {
            for (int i=0; i<this.lineup.Count; i++) {
                if (!members.Contains(this.lineup[i])) {
                    // Blanks the entry instead of removing it, so positions keep their indexes.
                    // For example, lineup ["a","b","c"] with members ["a","c"] becomes
                    // ["a","","c"].
                    this.lineup[i] = string.Empty;
                }
            }
        }
    }
}

/// <summary>
/// Extends the formation with match and cache times, a formation count and per-slot lineup counts.
/// None of these is checked against the lineup length.
/// </summary>
public class BaseFormationProbable : BaseFormationData {
    public int matchTime;
    public int cacheTime;

    public int formationCount;
    public List<int> lineupCount;

    public int match_time
    {
        set { this.matchTime = value; }
    }
    public int cache_time
    {
        set { this.cacheTime = value; }
    }
    public int formation_count {
        set{this.formationCount = value;}
    }
    public List<int> lineup_count {
        set{this.lineupCount = value;}
    }
}
