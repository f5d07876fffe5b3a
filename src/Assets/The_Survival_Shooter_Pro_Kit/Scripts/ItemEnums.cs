/*
 * Shared enums for the kit: WeapControl reads ShootType for auto refire and WeaponType for ammo
 * use and range falloff.
 */
using UnityEngine;

public enum ShootType { Single, Automatic };
public enum CurLanguage { En, Ru };
public enum GameType { Full, Demo };
public enum EfxType { Repeat, Destroy };
public enum SlotType {Rigging, Feed, Loot, Ammo, ShipRig, ShipFeed, Store, ShipOutfit, ShipBackPack, ShipScaner};
public enum WeaponType {Empty, Knife, Pistol, Gun};
