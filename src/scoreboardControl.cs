/*
 * Runs the game's scoreboard: a countdown clock for the current quarter, the text labels and each
 * team's timeout icons. Update gathers frame time into whole seconds and ticks the clock only
 * while pauseClock and preventClocks are both false. When isTeamAoffense is false outside play
 * phase 1, only a few seconds run. At 0:00 the clock sets endOfQuarter on the play manager, and at
 * 1:00 in the 2nd or 4th quarter it pauses and raises a one-minute warning there. Other code
 * drives the labels through the public setters, and resetScoreboard restores them all together.
 */
using UnityEngine;
using TMPro;


public class scoreboardControl : MonoBehaviour
{
    // Labels and text definitions:
    public TextMeshProUGUI quarterTimeLabel;
    public TextMeshProUGUI teamA_nameLabel;
    public TextMeshProUGUI teamB_nameLabel;
    public TextMeshProUGUI teamA_ScoreLabel;
    public TextMeshProUGUI teamB_ScoreLabel;
    public TextMeshProUGUI down_yards_Label;
    /// <summary>
    /// Second copy of the down-and-distance text. setDownYardsLabel writes the same string to both
    /// labels, while the scoring-event labels put "-" here.
    /// </summary>
    public TextMeshProUGUI down_yards_Label_pb;
    public TextMeshProUGUI playclock_Label;

    /// <summary>
    /// Remaining clock as whole minutes and seconds. The rollover in Update keeps secondsLeft
    /// within 0 to 59, and updateClockLabel shows it zero-padded.
    /// </summary>
    public int minutesLeft;
    public int secondsLeft;

    /// <summary>
    /// Part of a second carried over between frames. Update takes one whole second off it at a time
    /// and keeps the remainder.
    /// </summary>
    private float secondTimer = 0.0f;

    public int quarter = 1;
    /// <summary>
    /// Starting minutes of each quarter, copied into minutesLeft by newQuarter and resetScoreboard.
    /// </summary>
    public int minPerQuarter = 4;
    /// <summary>
    /// The clock runs only while this and preventClocks are both false. stopClock, startClock and
    /// the clock stops in Update change only this flag, so a true preventClocks keeps the clock
    /// still even after startClock.
    /// </summary>
    public bool pauseClock;
    
    /// <summary>
    /// Timeout icons for each team. Indexes 0 to 2 must be assigned, and when N timeouts remain,
    /// the first N icons are active.
    /// </summary>
    public GameObject[] teamA_TO;
    public GameObject[] teamB_TO;
    
    public int teamA_TOsLeft = 3;
    public int teamB_TOsLeft = 3;

    public bool allowTimeout = false;
    /// <summary>
    /// Counts ticks while isTeamAoffense is false outside play phase 1. This class only increments
    /// it, so the 10-second or 3-second cap counts from whatever value other code last set.
    /// </summary>
    public int countSecs = 0;
    public bool isTeamAoffense;
    public int playPhase;
    public bool hurryUpMode = false;

    private playManager pmScript;

    public bool preventClocks;

    /// <summary>
    /// The clock starts paused. The play manager is found by tag, so an object tagged playManager
    /// with that component must exist at start, because Update uses pmScript at 0:00 and at 1:00.
    /// </summary>
    void Start()
    {
        pauseClock = true;
        pmScript = GameObject.FindWithTag("playManager").GetComponent<playManager>();
    }

    void Update()
    {
        if (!pauseClock && !preventClocks)
        {
            // Example: at 60 fps deltaTime is about 0.0167, so about 60 frames add up to 1.0. A
            // 2.5 s frame still ticks only one second here and carries 1.5 into the next frame.
            secondTimer = secondTimer + Time.deltaTime;
            if (secondTimer >= 1.0f)
            {
                // Subtracting instead of zeroing keeps the overshoot, so 1.02 becomes 0.02 and the
                // lost fractions do not slow the clock over many ticks. Every second ticks when
                // isTeamAoffense is true or playPhase is 1. Otherwise only the first counted
                // seconds tick.
                secondTimer = secondTimer - 1.0f;
                // clock tickin functionality
                if (isTeamAoffense == true || playPhase == 1)
                {
                    // just tick down the seconds:
                    secondsLeft = secondsLeft - 1;
                }
                else if(isTeamAoffense == false)
                {
                    // tick down a limited number of seconds:
                    countSecs = countSecs + 1;
                    
                    // Hurry-up caps the run at 3 ticks instead of 10. Once countSecs reaches 4 or
                    // more, it keeps counting but secondsLeft no longer falls.
                    if (hurryUpMode == true)
                    {
                        // tick down 3 seconds only
                        if (countSecs <= 3)
                        {
                            secondsLeft = secondsLeft - 1;
                        }
                    }
                    else
                    {
                        // tick down 10 seconds only:
                        if (countSecs <= 10)
                        {
                            secondsLeft = secondsLeft - 1;
                        }
                    }
                }

                // Borrows from the minutes when the seconds drop below zero. A quarter that starts
                // at 4:00 ticks to 3:59, because secondsLeft goes from 0 to -1 and then to 59.
                if (secondsLeft < 0)
                {
                    secondsLeft = 59;
                    minutesLeft = minutesLeft - 1;
                }
                else if (secondsLeft == 0)
                {
                    // At 0:00 the quarter ends: 0:01 ticks to 0:00, the clock pauses, the play
                    // manager is flagged and both values are pinned to 0.
                    if(minutesLeft <= 0)
                    {
                        pauseClock = true;
                        pmScript.endOfQuarter = true;
                        minutesLeft = 0;
                        secondsLeft = 0;
                    }
                    else if(minutesLeft == 1)
                    {
                        // stop the clock at 1 minute
                        if(quarter == 2 || quarter == 4)
                        {
                            // Applies only in the 2nd and 4th quarters. When 1:01 ticks to 1:00,
                            // the clock pauses, the warning flag is set and hurry-up is
                            // re-checked. The next tick gives 0:59, which no longer matches.
                            pauseClock = true;
                            pmScript.oneMinWarn = true;
                            pmScript.checkHurryUp();
                        }
                    }
                }

                // The label refreshes only on a whole-second tick. A direct change to minutesLeft
                // or secondsLeft shows only after the next tick or an explicit call to
                // updateClockLabel.
                updateClockLabel();
            }
        }
    }

    /// <summary>
    /// Writes the quarter's ordinal and M:SS, padding seconds below 10 with a literal 0. For
    /// example, quarter 2 with 3 minutes and 7 seconds gives "2nd   3:07". A quarter outside 1 to 4
    /// leaves the label as it was.
    /// </summary>
    public void updateClockLabel()
    {
        switch(quarter)
        {
            case 1:
                if(secondsLeft < 10)
                {
                    quarterTimeLabel.SetText("1st   {0}:0{1}", minutesLeft, secondsLeft);
                }
                else
                {
                    quarterTimeLabel.SetText("1st   {0}:{1}", minutesLeft, secondsLeft);
                }
                break;
            case 2:
                if (secondsLeft < 10)
                {
                    quarterTimeLabel.SetText("2nd   {0}:0{1}", minutesLeft, secondsLeft);
                }
                else
                {
                    quarterTimeLabel.SetText("2nd   {0}:{1}", minutesLeft, secondsLeft);
                }
                break;
            case 3:
                if (secondsLeft < 10)
                {
                    quarterTimeLabel.SetText("3rd   {0}:0{1}", minutesLeft, secondsLeft);
                }
                else
                {
                    quarterTimeLabel.SetText("3rd   {0}:{1}", minutesLeft, secondsLeft);
                }
                break;
            case 4:
                if (secondsLeft < 10)
                {
                    quarterTimeLabel.SetText("4th   {0}:0{1}", minutesLeft, secondsLeft);
                }
                else
                {
                    quarterTimeLabel.SetText("4th   {0}:{1}", minutesLeft, secondsLeft);
                }
                break;
        }
    }

    /// <summary>
    /// Spends one of team A's timeouts, clamping at 0 so that extra calls stay at zero, then shows
    /// one icon per remaining timeout. For example, going from 3 to 2 keeps icons 0 and 1 active
    /// and hides icon 2.
    /// </summary>
    public void useTimeout_teamA()
    {
        teamA_TOsLeft = teamA_TOsLeft - 1;
        if(teamA_TOsLeft < 0)
        {
            teamA_TOsLeft = 0;
        }

        switch (teamA_TOsLeft)
        {
            case 0:
                teamA_TO[0].SetActive(false);
                teamA_TO[1].SetActive(false);
                teamA_TO[2].SetActive(false);
                break;
            case 1:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(false);
                teamA_TO[2].SetActive(false);
                break;
            case 2:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(true);
                teamA_TO[2].SetActive(false);
                break;
            case 3:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(true);
                teamA_TO[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Same steps as useTimeout_teamA, applied to teamB_TOsLeft and teamB_TO.
    /// </summary>
    public void useTimeout_teamB()
    {
        teamB_TOsLeft = teamB_TOsLeft - 1;
        if (teamB_TOsLeft < 0)
        {
            teamB_TOsLeft = 0;
        }

        switch (teamB_TOsLeft)
        {
            case 0:
                teamB_TO[0].SetActive(false);
                teamB_TO[1].SetActive(false);
                teamB_TO[2].SetActive(false);
                break;
            case 1:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(false);
                teamB_TO[2].SetActive(false);
                break;
            case 2:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(true);
                teamB_TO[2].SetActive(false);
                break;
            case 3:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(true);
                teamB_TO[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Gives both teams 3 timeouts again and shows every icon. Each icon array needs three entries.
    /// </summary>
    public void resetTimeouts()
    {
        teamA_TOsLeft = 3;
        teamA_TO[0].SetActive(true);
        teamA_TO[1].SetActive(true);
        teamA_TO[2].SetActive(true);
        teamB_TOsLeft = 3;
        teamB_TO[0].SetActive(true);
        teamB_TO[1].SetActive(true);
        teamB_TO[2].SetActive(true);
    }

    public void setTeamNameLabels(string A_name, string B_name)
    {
        teamA_nameLabel.SetText(A_name);
        teamB_nameLabel.SetText(B_name);
    }

    /// <summary>
    /// Writes the same down-and-distance text to both labels. A goal-line situation replaces the
    /// yardage, 0 yards shows "&amp; in." and any other value prints the number, so down 3 with 7
    /// yards gives "3rd &amp; 7". A down outside 1 to 4 leaves both labels unchanged.
    /// </summary>
    public void setDownYardsLabel(int down, int ydsToGo, bool isGoalLine)
    {
        switch (down)
        {
            case 1:
                // goal line description:
                if (isGoalLine)
                {
                    down_yards_Label.SetText(" ", ydsToGo);
                    down_yards_Label_pb.SetText(" ", ydsToGo);
                    down_yards_Label.SetText("1st & goal");
                    down_yards_Label_pb.SetText("1st & goal");
                }
                else
                {
                    // no goal line:
                    if (ydsToGo == 0)
                    {
                        down_yards_Label.SetText(" ", ydsToGo);
                        down_yards_Label_pb.SetText(" ", ydsToGo);
                        down_yards_Label.SetText("1st & in.");
                        down_yards_Label_pb.SetText("1st & in.");
                    }
                    else
                    {
                        down_yards_Label.SetText(" ", ydsToGo);
                        down_yards_Label_pb.SetText(" ", ydsToGo);
                        down_yards_Label.SetText("1st & {0}", ydsToGo);
                        down_yards_Label_pb.SetText("1st & {0}", ydsToGo);
                    }
                }
                break;
            case 2:
                // goal line description:
                if (isGoalLine)
                {
                    down_yards_Label.SetText("2nd & goal");
                    down_yards_Label_pb.SetText("2nd & goal");
                }
                else
                {
                    // no goal line:
                    if (ydsToGo == 0)
                    {
                        down_yards_Label.SetText("2nd & in.");
                        down_yards_Label_pb.SetText("2nd & in.");
                    }
                    else
                    {
                        down_yards_Label.SetText("2nd & {0}", ydsToGo);
                        down_yards_Label_pb.SetText("2nd & {0}", ydsToGo);
                    }
                }
                break;
            case 3:
                // goal line description:
                if (isGoalLine)
                {
                    down_yards_Label.SetText("3rd & goal");
                    down_yards_Label_pb.SetText("3rd & goal");
                }
                else
                {
                    // no goal line:
                    if (ydsToGo == 0)
                    {
                        down_yards_Label.SetText("3rd & in.");
                        down_yards_Label_pb.SetText("3rd & in.");
                    }
                    else
                    {
                        down_yards_Label.SetText("3rd & {0}", ydsToGo);
                        down_yards_Label_pb.SetText("3rd & {0}", ydsToGo);
                    }
                }
                break;
            case 4:
                // goal line description:
                if (isGoalLine)
                {
                    down_yards_Label.SetText("4th & goal");
                    down_yards_Label_pb.SetText("4th & goal");
                }
                else
                {
                    // no goal line:
                    if (ydsToGo == 0)
                    {
                        down_yards_Label.SetText("4th & in.");
                        down_yards_Label_pb.SetText("4th & in.");
                    }
                    else
                    {
                        down_yards_Label.SetText("4th & {0}", ydsToGo);
                        down_yards_Label_pb.SetText("4th & {0}", ydsToGo);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Each scoring or special-play label puts the event name in the main label and "-" in the
    /// second label until setDownYardsLabel runs again.
    /// </summary>
    public void td_label()
    {
        down_yards_Label.SetText("touchdown");
        down_yards_Label_pb.SetText("-");
    }

    public void fg_label()
    {
        down_yards_Label.SetText("field goal");
        down_yards_Label_pb.SetText("-");
    }

    public void safety_label()
    {
        down_yards_Label.SetText("safety");
        down_yards_Label_pb.SetText("-");
    }


    public void xtraPt_label()
    {
        down_yards_Label.SetText("extra pt");
        down_yards_Label_pb.SetText("-");
    }

    public void twoPtConv_label()
    {
        down_yards_Label.SetText("2pt conv");
        down_yards_Label_pb.SetText("-");
    }

    public void ko_label()
    {
        down_yards_Label.SetText("kickoff");
        down_yards_Label_pb.SetText("-");
    }

    public void penalty_label()
    {
        down_yards_Label.SetText("penalty");
        down_yards_Label_pb.SetText("-");
    }

    /// <summary>
    /// Shows each score as a plain integer. This class stores no score, so callers pass both totals
    /// every time.
    /// </summary>
    public void setScore(int A_score, int B_score)
    {
        teamA_ScoreLabel.SetText("{0}", A_score);
        teamB_ScoreLabel.SetText("{0}", B_score);
    }

    /// <summary>
    /// Refills the clock to minPerQuarter:00 and pauses it. The quarter number is not changed here,
    /// so callers set quarter first for the label to show the new one.
    /// </summary>
    public void newQuarter()
    {
        minutesLeft = minPerQuarter;
        secondsLeft = 0;
        updateClockLabel();
        pauseClock = true;
    }

    public void stopClock()
    {
        pauseClock = true;
    }

    public void startClock()
    {
        pauseClock = false;
    }

    /// <summary>
    /// Returns the board to a fresh-game state: full quarter clock, three timeouts each, "1st &amp;
    /// 10", a 0-0 score and a paused clock. The quarter number is left as it is, so the label shows
    /// the current quarter.
    /// </summary>
    public void resetScoreboard()
    {
        minutesLeft = minPerQuarter;
        secondsLeft = 0;
        
        // reset timeouts:
        resetTimeouts();
        
        // set the clock:
        updateClockLabel();

        // set the down and yards to go:
        setDownYardsLabel(1, 10, false);

        // pause the clock:
        pauseClock = true;

        // score back to 0:
        setScore(0, 0);
    }

    /// <summary>
    /// Redraws both teams' icons from their current counts without changing them, for counts that
    /// were set directly. A count outside 0 to 3 leaves that team's icons as they were.
    /// </summary>
    public void loadTimeouts()
    {
        switch (teamA_TOsLeft)
        {
            case 0:
                teamA_TO[0].SetActive(false);
                teamA_TO[1].SetActive(false);
                teamA_TO[2].SetActive(false);
                break;
            case 1:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(false);
                teamA_TO[2].SetActive(false);
                break;
            case 2:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(true);
                teamA_TO[2].SetActive(false);
                break;
            case 3:
                teamA_TO[0].SetActive(true);
                teamA_TO[1].SetActive(true);
                teamA_TO[2].SetActive(true);
                break;
        }

        switch (teamB_TOsLeft)
        {
            case 0:
                teamB_TO[0].SetActive(false);
                teamB_TO[1].SetActive(false);
                teamB_TO[2].SetActive(false);
                break;
            case 1:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(false);
                teamB_TO[2].SetActive(false);
                break;
            case 2:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(true);
                teamB_TO[2].SetActive(false);
                break;
            case 3:
                teamB_TO[0].SetActive(true);
                teamB_TO[1].SetActive(true);
                teamB_TO[2].SetActive(true);
                break;
        }
    }
}
