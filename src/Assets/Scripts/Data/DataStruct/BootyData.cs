/// <summary>
/// Plain record holding a booty entry's name, level and resource counts.
/// </summary>
public class BootyData 
{
    public int num;

    public string name = "";

    public int Danyao;

    public int level;

    public int ach;

    public int money;
    public int soilders;
}
