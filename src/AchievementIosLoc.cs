/*
 * Stores an achievement's five values in private fields behind plain read/write properties, as a
 * local IAchievement that cannot report progress itself.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class AchievementIosLoc : IAchievement
{
    bool completedFlag;
    string idFlag;
    bool hiddenFlag;
    DateTime lastReportedDateFlag;
    double percentCompletedFlag;

    public bool completed
    {
        get { return completedFlag; }
        set { completedFlag = value; }
    }

    public bool hidden
    {
        get { return hiddenFlag; }
        set { hiddenFlag = value; }
    }

    public string id
    {
        get { return idFlag; }
        set { idFlag = value; }
    }

    public DateTime lastReportedDate
    {
        get { return lastReportedDateFlag; }
        set { lastReportedDateFlag = value; }
    }

    public double percentCompleted
    {
        get { return percentCompletedFlag; }
        set { percentCompletedFlag = value; }
    }

    public void ReportProgress(Action<bool> callback)
    {
        // Always throws, so callers must set the stored values directly and never send this object
        // through ReportProgress.
        throw new ArgumentException("In local impllementation it must DONT call (ReportProgress).", "to");
    }
}
