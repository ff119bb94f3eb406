/*
 * Holds one event record and checks its rule text against the shared LifeManager.share, so every
 * result depends on that state at the moment of the call. checkCondition passes as soon as one
 * ';'-separated clause of condition holds, and checkUncondition does the same for uncondition.
 * checkBranch picks a follow-up event number from branch through the private isRightCondition,
 * which uses a slightly different clause syntax. 更新属性 adds the change fields to LifeManager.share
 * and fires a 属性改变特效事件参数 for each positive change. Clone gives a shallow copy that can be edited
 * apart from the source.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

/// <summary>
/// The rule strings are parsed again on every check, so editing condition, uncondition or branch
/// takes effect on the next call.
/// </summary>
public class EventData:System.ICloneable
{
    /// <summary>
    /// EVT clauses look for this value, or for branch, in the records held in
    /// LifeManager.share.eventDatas.
    /// </summary>
    public string num="";
    public string desc="";
    public string tips = "1";
    /// <summary>
    /// Exactly "0" makes checkCondition pass outright; otherwise ';'-separated clauses such as
    /// FRC&lt;30, LOY=50, MLT&gt;10, TLT?a,b, EQP?a,b or EVT?a,b.
    /// </summary>
    public string condition="";
    /// <summary>
    /// Same clause syntax as condition but without the '=' comparison; exactly "0" makes
    /// checkUncondition return false.
    /// </summary>
    public string uncondition="";
    /// <summary>
    /// Exactly "0" means no follow-up, text containing choice is returned whole, and anything else
    /// is read by checkBranch as test?eventNum clauses.
    /// </summary>
    public string branch="0";
    public string item="";
    public string season = "";

    /// <summary>
    /// 更新属性 adds each change field to LifeManager.share; negative values subtract, and only values
    /// above zero fire an effect event.
    /// </summary>
    public int FRCChange = 0;
    public int ITGChange = 0;
    public int LOYChange = 0;
    public int MLTChange = 0;
    /// <summary>
    /// 钱粮Change feeds Money with effect index 4, 战力Change feeds Combat with 5, 兵马Change feeds
    /// Soldiers with 6, and 将领Change feeds General with 7.
    /// </summary>
    public int 钱粮Change = 0;
    public int 战力Change = 0;
    public int 兵马Change = 0;
    public int 将领Change = 0;
    /// <summary>
    /// Applied to LIF, but 更新属性 fires no effect event for it.
    /// </summary>
    public int lifeChange = 0;

    public int ach = 0;

    public bool 英雄事件=false;

    /// <summary>
    /// MemberwiseClone copies every field; all of them are strings, ints or a bool, and strings are
    /// immutable, so edits to the copy never reach the source.
    /// </summary>
    public System.Object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Adds each change field to its LifeManager.share counterpart, then fires one 属性改变特效事件参数 for
    /// each strictly positive change, indexed 0 to 7 in the order FRC, ITG, LOY, MLT, 钱粮, 战力, 兵马,
    /// 将领. Example: FRCChange 3 and LOYChange -2 raise FRC by 3, lower LOY by 2 and fire only index
    /// 0. Every call applies the changes again, so calling it twice doubles them.
    /// </summary>
    public void 更新属性()
    {
        LifeManager.share.FRC += FRCChange;
        LifeManager.share.ITG += ITGChange;
        LifeManager.share.LOY += LOYChange;
        LifeManager.share.MLT += MLTChange;
        LifeManager.share.Money += 钱粮Change;
        LifeManager.share.Soldiers += 兵马Change;
        LifeManager.share.Combat += 战力Change;
        LifeManager.share.General += 将领Change;
        LifeManager.share.LIF += lifeChange;

        //设置特效
        if (FRCChange > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(0));
        }
        if (ITGChange > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(1));
        }
        if (LOYChange > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(2));
        }
        if (MLTChange > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(3));
        }
        if (钱粮Change > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(4));
        }
        if (战力Change > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(5));
        }
        if (兵马Change > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(6));
        }
        if (将领Change > 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 属性改变特效事件参数.Create(7));
        }
    }

    /// <summary>
    /// Returns true when condition is exactly "0" or when any clause holds, scanning clauses left
    /// to right and stopping at the first that holds. Example: with FRC 25 and LOY 40,
    /// "FRC&gt;30;LOY&lt;50" fails the first clause, passes the second and returns true. A
    /// comparison whose number is not an integer makes int.Parse throw.
    /// </summary>
    public bool checkCondition()
    {

        bool flag = false;

        if (condition == "0")
        {
            return true;
        }
        else
        {
            string[] conditions = condition.Split(';');
            foreach (string conditionStr in conditions)
            {
                // The operator tests run in the order <, =, >, so a clause is routed by the first
                // of these it contains. The TLT, EQP and EVT keywords are looked at only when none
                // of them is present.
                if (conditionStr.Contains("<"))
                {
                    string[] conditionInfo = conditionStr.Split('<');
                    string name = conditionInfo[0];
                    int count = int.Parse(conditionInfo[1]);
                    // Names other than FRC, ITG, LOY and MLT leave this at 0, so the clause
                    // compares against 0.
                    int levelcount = 0;

                    if (name == "FRC")
                    {
                        levelcount = LifeManager.share.FRC;
                    }
                    else if (name == "ITG")
                    {
                        levelcount = LifeManager.share.ITG;
                    }
                    else if (name == "LOY")
                    {
                        levelcount = LifeManager.share.LOY;
                    }
                    else if (name == "MLT")
                    {
                        levelcount = LifeManager.share.MLT;
                    }

                    // Strict: FRC<30 holds at 29 but not at 30.
                    if (levelcount < count)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        // A failed comparison resets flag to false, even if an earlier
                        // unrecognised clause had set it.
                        flag = false;
                        continue;
                    }

                }
                else if (conditionStr.Contains("="))
                {
                    string[] conditionInfo = conditionStr.Split('=');
                    string name = conditionInfo[0];
                    int count = int.Parse(conditionInfo[1]);
                    int levelcount = 0;

                    if (name == "FRC")
                    {
                        levelcount = LifeManager.share.FRC;
                    }
                    else if (name == "ITG")
                    {
                        levelcount = LifeManager.share.ITG;
                    }
                    else if (name == "LOY")
                    {
                        levelcount = LifeManager.share.LOY;
                    }
                    else if (name == "MLT")
                    {
                        levelcount = LifeManager.share.MLT;
                    }

                    // Exact match only: LOY=50 holds just when LOY is 50.
                    if (levelcount == count)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        flag = false;
                        continue;
                    }
                }
                else if (conditionStr.Contains(">"))
                {
                    string[] conditionInfo = conditionStr.Split('>');
                    string name = conditionInfo[0];
                    int count = int.Parse(conditionInfo[1]);
                    int levelcount = 0;

                    if (name == "FRC")
                    {
                        levelcount = LifeManager.share.FRC;
                    }
                    else if (name == "ITG")
                    {
                        levelcount = LifeManager.share.ITG;
                    }
                    else if (name == "LOY")
                    {
                        levelcount = LifeManager.share.LOY;
                    }
                    else if (name == "MLT")
                    {
                        levelcount = LifeManager.share.MLT;
                    }

                    // Strict: MLT>10 needs 11 or more.
                    if (levelcount > count)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        flag = false;
                        continue;
                    }
                }
                else if (conditionStr.Contains("TLT"))
                {
                    // The names follow the first '?' as a comma list; a clause holding '=' would
                    // already have gone to the equality branch, so the list cannot be marked that
                    // way. A clause with no '?' throws on the [1] index.
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        // Ends the scan of the list once any name has matched.
                        if (flag)
                            break;
                        // Matching is exact, case-sensitive string equality against each entry of
                        // LifeManager.share.TLTs.
                        foreach (string name in LifeManager.share.TLTs)
                        {
                            if (str == name)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    // A match ends the clause loop with true; otherwise flag stays false and the
                    // next clause is tried.
                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (conditionStr.Contains("EQP"))
                {
                    // Same list matching as the TLT clause, but against LifeManager.share.EQPs.
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        if (flag)
                            break;
                        foreach (string name in LifeManager.share.EQPs)
                        {
                            if (str == name)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (conditionStr.Contains("EVT"))
                {
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        if (flag)
                            break;
                        foreach (EventData data in LifeManager.share.eventDatas)
                        {
                            // An entry matches a stored EventData by either its num or its branch
                            // text.
                            if (str == data.num || str == data.branch)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else
                {
                    // Unrecognised clause text counts as holding but does not break. A later
                    // comparison clause can still reset flag to false, while a later TLT, EQP or
                    // EVT clause breaks out at once with true.
                    flag = true;
                }

            }

            return flag;
        }
    }

    /// <summary>
    /// Works like checkCondition on uncondition and is true once any clause holds, but exactly "0"
    /// returns false. It has no '=' branch, so a clause such as LOY=50 is never compared: it falls
    /// past the keyword checks to the last branch and counts as holding. Example: with ITG 70,
    /// "ITG&gt;60" returns true.
    /// </summary>
    public bool checkUncondition()
    {

        bool flag = false;

        if (uncondition == "0")
        {
            return false;
        }
        else
        {
            string[] unconditions = uncondition.Split(';');
            foreach (string conditionStr in unconditions)
            {
                if (conditionStr.Contains("<"))
                {
                    string[] conditionInfo = conditionStr.Split('<');
                    string name = conditionInfo[0];
                    int count = int.Parse(conditionInfo[1]);
                    int levelcount = 0;

                    if (name == "FRC")
                    {
                        levelcount = LifeManager.share.FRC;
                    }
                    else if (name == "ITG")
                    {
                        levelcount = LifeManager.share.ITG;
                    }
                    else if (name == "LOY")
                    {
                        levelcount = LifeManager.share.LOY;
                    }
                    else if (name == "MLT")
                    {
                        levelcount = LifeManager.share.MLT;
                    }

                    // Strict comparison, with unknown names read as 0, as in checkCondition.
                    if (levelcount < count)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        flag = false;
                        continue;
                    }

                }
                else if (conditionStr.Contains(">"))
                {
                    string[] conditionInfo = conditionStr.Split('>');
                    string name = conditionInfo[0];
                    int count = int.Parse(conditionInfo[1]);
                    int levelcount = 0;

                    if (name == "FRC")
                    {
                        levelcount = LifeManager.share.FRC;
                    }
                    else if (name == "ITG")
                    {
                        levelcount = LifeManager.share.ITG;
                    }
                    else if (name == "LOY")
                    {
                        levelcount = LifeManager.share.LOY;
                    }
                    else if (name == "MLT")
                    {
                        levelcount = LifeManager.share.MLT;
                    }

                    if (levelcount > count)
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        flag = false;
                        continue;
                    }
                }
                else if (conditionStr.Contains("TLT"))
                {
                    // Lists here also follow '?', matching the clause syntax of condition.
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        if (flag)
                            break;
                        foreach (string name in LifeManager.share.TLTs)
                        {
                            if (str == name)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (conditionStr.Contains("EQP"))
                {
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        if (flag)
                            break;
                        foreach (string name in LifeManager.share.EQPs)
                        {
                            if (str == name)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (conditionStr.Contains("EVT"))
                {
                    string[] conditionInfo = conditionStr.Split('?')[1].Split(',');
                    foreach (string str in conditionInfo)
                    {
                        if (flag)
                            break;
                        foreach (EventData data in LifeManager.share.eventDatas)
                        {
                            if (str == data.num || str == data.branch)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }

                }
                else
                {
                    // Unrecognised text, including any '=' comparison, sets the result to true
                    // without breaking; a later '<' or '>' clause can still reset it.
                    flag = true;
                }

            }

            return flag;
        }
    }

    /// <summary>
    /// Returns the follow-up event number. Exactly "0" returns "0", and any text containing choice
    /// is returned unchanged. Otherwise each ';' clause of the form test?eventNum goes to
    /// isRightCondition in order, and the first passing clause supplies the result. Example:
    /// "FRC&gt;50?E1;OTR?E2" gives E1 when FRC is 60 and E2 when it is 40, since OTR always passes.
    /// If no clause passes, the result is an empty string.
    /// </summary>
    public string checkBranch()
    {
        string b = branch;
        if (b == "0")
        {
            return "0";
        }
        if (b.Contains("choice"))
        {
            return b;
        }
        else
        {
            string[] conditions = b.Split(';');
            string eventNum = "";

            foreach (string con in conditions)
            {
                // The test sits before '?' and the event number after it; a clause without '?'
                // throws at str[1] once its test passes.
                string[] str = con.Split('?');
                // Because '?' splits the clause here, list tests inside it use '=' instead, which
                // is what isRightCondition expects.
                if (isRightCondition(str[0]))
                {
                    eventNum = str[1];
                    // The first passing clause wins, so an OTR clause shadows every clause after
                    // it.
                    break;
                }
            }

            return eventNum;
        }
    }

    /// <summary>
    /// Tests one checkBranch condition against LifeManager.share. Unlike checkCondition, it has an
    /// RD test and no '=' comparison, takes lists after '=' rather than '?', lets OTR always pass
    /// and fails any unrecognised text.
    /// </summary>
    private bool isRightCondition(string conditionStr)
    {
        bool flag = false;
        // RD is tested first with Contains, so any text containing RD, even inside a longer name,
        // goes to this branch.
        if (conditionStr.Contains("RD"))
        {
            // The number follows the first ':'; text without ':' throws at the [1] index, and a
            // non-integer makes int.Parse throw.
            string state = conditionStr.Split(':')[1];
            // The result is whatever LifeManager.share.isBullsEye returns for that number.
            if (LifeManager.share.isBullsEye(int.Parse(state)))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (conditionStr.Contains("<"))
        {
            string[] conditionInfo = conditionStr.Split('<');
            string name = conditionInfo[0];
            int count = int.Parse(conditionInfo[1]);
            int levelcount = 0;

            if (name == "FRC")
            {
                levelcount = LifeManager.share.FRC;
            }
            else if (name == "ITG")
            {
                levelcount = LifeManager.share.ITG;
            }
            else if (name == "LOY")
            {
                levelcount = LifeManager.share.LOY;
            }
            else if (name == "MLT")
            {
                levelcount = LifeManager.share.MLT;
            }

            if (levelcount < count)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }

        }
        else if (conditionStr.Contains(">"))
        {
            string[] conditionInfo = conditionStr.Split('>');
            string name = conditionInfo[0];
            int count = int.Parse(conditionInfo[1]);
            int levelcount = 0;

            if (name == "FRC")
            {
                levelcount = LifeManager.share.FRC;
            }
            else if (name == "ITG")
            {
                levelcount = LifeManager.share.ITG;
            }
            else if (name == "LOY")
            {
                levelcount = LifeManager.share.LOY;
            }
            else if (name == "MLT")
            {
                levelcount = LifeManager.share.MLT;
            }

            if (levelcount > count)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (conditionStr.Contains("TLT"))
        {
            // The list follows '='; TLT=a,b passes when LifeManager.share.TLTs holds a or b.
            string[] conditionInfo = conditionStr.Split('=')[1].Split(',');
            foreach (string str in conditionInfo)
            {
                if (flag)
                    break;
                foreach (string name in LifeManager.share.TLTs)
                {
                    if (str == name)
                    {
                        flag = true;
                        break;
                    }
                }
            }
        }
        else if (conditionStr.Contains("EQP"))
        {
            string[] conditionInfo = conditionStr.Split('=')[1].Split(',');
            foreach (string str in conditionInfo)
            {
                if (flag)
                    break;
                foreach (string name in LifeManager.share.EQPs)
                {
                    if (str == name)
                    {
                        flag = true;
                        break;
                    }
                }
            }
        }
        else if (conditionStr.Contains("EVT"))
        {
            // Passes when any listed value equals the num or branch of a record in
            // LifeManager.share.eventDatas.
            string[] conditionInfo = conditionStr.Split('=')[1].Split(',');
            foreach (string str in conditionInfo)
            {
                if (flag)
                    break;
                foreach (EventData data in LifeManager.share.eventDatas)
                {
                    if (str == data.num || str == data.branch)
                    {
                        flag = true;
                        break;
                    }
                }
            }
        }
        else if (conditionStr.Contains("OTR"))
        {
            // OTR always passes, so it works as the fallback clause in a branch list.
            flag = true;
        }
        else
        {
            // Any other text fails, so its event number is never chosen.
            flag = false;
        }

        return flag;
    }
}
