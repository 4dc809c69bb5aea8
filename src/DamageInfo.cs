using UnityEngine;

	/// <summary>
	/// Payload for DoDamage messages; only Damage's broadcast fills in collider.
	/// </summary>
	public class DamageInfo
	{
		public float damage;
		public Transform where;
		public Collider collider;
	}
