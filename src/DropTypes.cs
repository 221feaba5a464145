/// <summary>
/// Item kinds for drops and specials; None marks no item.
/// </summary>
public enum DropTypes
{
	AmmoGlock,
	AmmoRifle,
	AmmoNailgun,
	Health,
	Count,
	LargeHealth,
	DropGlockSpecial,
	DropRifleSpecial,
	DropNailgunSpecial,
	DropKey,
	None
};
