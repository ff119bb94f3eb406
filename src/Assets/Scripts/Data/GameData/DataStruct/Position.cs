/// <summary>
/// Record pairing a position's num and name with an exp number.
/// </summary>
public class Position 
{
    public string num = "";

    public string name="";

    public int exp;
}
