/// <summary>
/// Holds static game and balance version strings, and a plain per-weapon stats record of public
/// fields.
/// </summary>
public class Constants
{
    public static string gameVersion = "2";
    public static string balanceVersion = "0";
}
public class CharWeapon
{
    public float attackPower;
    public float attackRange;
    public float attackSpeed;
    public float reloadTime;
    public int bulletCount;
    public int price;
    public string weaponName;
    public int etc;
}
