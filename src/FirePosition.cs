using UnityEngine;

/// <summary>
/// Muzzle positions for each weapon. Rifle and Sniper sit further forward (z 2.5) than the others
/// (z 1.6 to 1.8).
/// </summary>
public class FirePosition {

    // _Tail, 즉 총구의 Position
    // Pistol / Shotgun / M4 / AK47 / Uzi / Rifle / Sniper
    public Vector3 PistolPos = new Vector3(0f, 1.65f, 1.7f);
    public Vector3 ShotgunPos = new Vector3(0.3f, 1.6f, 1.7f);
    public Vector3 M4Pos = new Vector3(0.45f, 1.5f, 1.8f);
    public Vector3 AK47Pos = new Vector3(0.5f, 1.45f, 1.8f);
    public Vector3 UZIPos = new Vector3(0.55f, 1.5f, 1.6f);
    public Vector3 RiflePos = new Vector3(0.55f, 1.55f, 2.5f);
    public Vector3 SniperPos = new Vector3(0.6f, 1.55f, 2.5f);
}
