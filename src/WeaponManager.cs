/*
 * Keeps one skill effect visible for this player on all clients. The owner sends a buffered pair
 * of RPCs, first switching every effect off, then enabling the one at fxEnabled. Clients joining
 * later receive the same pair from the buffer.
 */
using UnityEngine;

public class WeaponManager : Photon.MonoBehaviour
{
	public int fxEnabled = 0;

	public GameObject[] skillFxs;

	void Start()
	{
		// 최초 스킬이펙트 활성화 처리.
		if (photonView.isMine)
		{
			photonView.RPC("DisableSkillFx", PhotonTargets.AllBuffered);
			photonView.RPC("EnableSkillFx", PhotonTargets.AllBuffered, fxEnabled);
		}
	}

	void ChangeFx()
	{
		photonView.RPC("DisableSkillFx", PhotonTargets.AllBuffered);
		photonView.RPC("EnableSkillFx", PhotonTargets.AllBuffered, fxEnabled);
	}

	public int GetSkillFxEnabled()
	{
		return fxEnabled;
	}

	public GameObject GetGoEnabled()
    {
		if (fxEnabled == 0) return skillFxs[0];
		if (fxEnabled == 1) return skillFxs[1];
		if (fxEnabled == 2) return skillFxs[2];
		if (fxEnabled == 3) return skillFxs[3];
		if (fxEnabled == 4) return skillFxs[4];
		if (fxEnabled == 5) return skillFxs[5];

		// Values 0 to 5 pick the matching entry; any other value, such as 9 or -1, falls back to
		// skillFxs[6], so the array needs seven entries.
		return skillFxs[6];
	}

	[PunRPC]
	void EnableSkillFx(int index)
	{
		fxEnabled = index;

		GetGoEnabled().SetActive(true);
	}

	[PunRPC]
	void DisableSkillFx()
	{
		// fxEnabled may already hold the next index, so every effect is switched off.
		foreach (GameObject fx in skillFxs) fx.SetActive(false);
	}
}
