/// <summary>
/// Enumerates thirty-one weapon kinds with implicit values from zero to thirty, so SWORD is the
/// default; inserting or reordering entries shifts every later value and the index comments with
/// it.
/// </summary>
public enum Weapons //ALL WEAPONS ENUM
{//0   1       2     3    4        5     6      7       8      9     10   11     12       13       14     15      16       17           18       19   20
	SWORD,DAGGER,CLUB,AXE,HANDGUN,RIFLE,SNIPER,BAZOOKA,CHAINSAW,STUNGUN,MACE,BAMBOO,SHURIKEN,SHOTGUN,RAYGUN,GRENADE,LIGHTSABER,TOYHAMMER,SCYTHE,BOW,LIRA,
	//   21            22        23           24         25       26        27         28         29     30
	SPEARGUN, FIREBOMB, CUTTINGSPEAR, IRONCLAW,  FRYPAN, TRIDENT, BLOWGUN,  CROSSBOW,   LONGBOW,  WHIP
}
