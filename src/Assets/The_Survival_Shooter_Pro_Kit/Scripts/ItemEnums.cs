using UnityEngine;

public enum ItemType { Feed, Rigging, Loot, Ammo, Outfit, Scaner, Note };
public enum ShootType { Single, Automatic };
public enum CurLanguage { En, Ru };
public enum GameType { Full, Demo };
public enum EfxType { Repeat, Destroy };
public enum EnemyType { Predator, Loot };
public enum PicupType{ Item, Trader, Store, Quest };
public enum SlotType {Rigging, Feed, Loot, Ammo, ShipRig, ShipFeed, Store, ShipOutfit, ShipBackPack, ShipScaner};
public enum WeaponType {Empty, Knife, Pistol, Gun};
