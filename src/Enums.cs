/// <summary>
/// The game's small enums; their numbers are what the saves and the packs carry. The asset types
/// are bytes, as the menus unbox their values to byte.
/// </summary>
public enum AssetType : byte { BodyType, SoundType, ColorType }

/// <summary>
/// Car is the body itself; Spoiler is the one part built by a PartBuilder.
/// </summary>
public enum BodyType : byte { Car, Wheel, Caliper, Spoiler }

public enum SoundType : byte { Engine, Horn }

public enum ColorType : byte { Base, Rim, Chrome }

public enum StatType { Speed, Torque }

public enum CreditType { Money, Cristal }

public enum AdType { Interstitial, Banner }

public enum RaceMode { Drag, Drift }

public enum TimerType { StartTimer, EndTimer, DriftTimer }

public enum LeaderBoard { All, DriftKing }

public enum PackID { SubSyncPack = 0, AvatarFunctions = 1, GameFunctions = 2, SubSlotPack = 200 }

public enum SubSyncPack { TimerSync, PosSync }

public enum AvatarFunctions { Dir, Gas, Break, HandBreak, Gear, ResetCar, Horn, Nos }

public enum GameFunctions { LoadedCall, ReadyCall, AgainCall, SprintTime }

public enum SubSlotPack { SpawnPack, ColorsPack, StatsPack, NamePack, RankPack }

/// <summary>
/// Each value is the number its slot is saved under.
/// </summary>
public enum Slot { Data = 0, Unlocks = 1, Stats = 3, Garage = 5, Colors = 6 }

/// <summary>
/// Local_All is no slot of its own: it stands for every slot.
/// </summary>
public enum SaveType { Local_Rent = 1, Local_Headquarters = 5, Local_All = 255 }
