/*
 * Holds fixed position and rotation values for the weapon the player carries, one pair per weapon
 * type. M4, AK47 and Uzi share one rotation, M4 and AK47 also share a position, and Rifle and
 * Sniper share both.
 */
using UnityEngine;

public class WeaponTransform {

    // 플레이어가 들고 있는 무기 Pos / Rot 값을 가지는 변수

    // Pistol / Shotgun / M4 / AK47 / Uzi
    public Vector3 PistolPos = new Vector3(-0.49f, -0.77f, 1.55f);
    public Vector3 PistolRot = new Vector3(27.5f, 121f, -37.6f);
    public Vector3 ShotgunPos = new Vector3(-0.14f, -0.80f, 1.27f);
    public Vector3 ShotgunRot = new Vector3(17f, 108.7f, -34f);
    public Vector3 M4Pos = new Vector3(-0.31f, -0.53f, 1.56f);
    public Vector3 M4Rot = new Vector3(34.1f, 119.8f, -36.1f);
    public Vector3 AK47Pos = new Vector3(-0.31f, -0.53f, 1.56f);
    public Vector3 AK47Rot = new Vector3(34.1f, 119.8f, -36.1f);
    public Vector3 UZIPos = new Vector3(-0.21f, -0.5f, 1.49f);
    public Vector3 UZIRot = new Vector3(34.1f, 119.8f, -36.1f);
    // Rifle / Sniper
    public Vector3 RiflePos = new Vector3(-0.67f, -1.75f, -0.1f);
    /// <summary>
    /// Rifle and Sniper sit lower and slightly behind on z, unlike the short weapons above.
    /// </summary>
    public Vector3 RifleRot = new Vector3(-1.4f, 97f, 25.33f);
    public Vector3 SniperPos = new Vector3(-0.67f, -1.75f, -0.1f);
    public Vector3 SniperRot = new Vector3(-1.4f, 97f, 25.33f);
}
