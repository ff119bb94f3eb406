/// <summary>
/// Record linking a code string to a reward number, with num.
/// </summary>
public class RewardCode
{
    public int num;

    public string code = "";

    public int reward;
}
