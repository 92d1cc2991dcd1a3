/*
 * Keeps the sky filled by reusing template particle emitters: each new cloud moves a randomly
 * chosen emitter to a random point inside the cloudAreaMin to cloudAreaMax box and makes it emit
 * once. Start sets every emitter's world velocity and pre-fills the sky, then Update spawns
 * another cloud every cloudYield seconds.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CloudScript : MonoBehaviour
{
	public Transform[] defaultClouds;

	/// <summary>
	/// Seconds between clouds spawned by Update; 0.3 gives roughly three per second.
	/// </summary>
	public float cloudYield = 0.3f;

	public int initialCloudCount = 200;

	public Vector3 cloudAreaMin = new Vector3(-2000f, 1000f, -2000f);

	public Vector3 cloudAreaMax = new Vector3(7000f, 1500f, 7000f);

	/// <summary>
	/// Copied into each emitter's worldVelocity in Start, so by default clouds drift toward
	/// negative x and z.
	/// </summary>
	public Vector3 cloudVelocity = new Vector3(-10f, 0f, -10f);

	private float nextCloud;

	public virtual void Start()
	{
		int cloudIndex = default(int);
		cloudIndex = 0;
		int cloudCount = default(int);
		cloudCount = defaultClouds.Length;
		while (cloudIndex < cloudCount)
		{
			RuntimeServices.SetProperty(defaultClouds[cloudIndex].gameObject.GetComponent("EllipsoidParticleEmitter"), "worldVelocity", cloudVelocity);
			cloudIndex = checked(cloudIndex + 1);
		}
		// Pre-fills the sky with 200 clouds at different ages. Simulate ages every cloud already
		// emitted, so each one passes a small random step: the first ends up about 10 seconds old.
		if (defaultClouds.Length > 0 && defaultClouds[0] != null)
		{
			for (int i = 0; i < initialCloudCount; i = checked(i + 1))
			{
				MakeCloud(UnityEngine.Random.value * 20f / initialCloudCount);
			}
		}
	}

	public virtual void Update()
	{
		// nextCloud starts at 0, so the first Update spawns at once. The length check matters
		// because MakeCloud takes an index modulo the array length, which throws for an empty
		// array.
		if (!(nextCloud >= Time.time) && defaultClouds.Length > 0)
		{
			nextCloud = Time.time + cloudYield;
			MakeCloud(0);
		}
	}

	public virtual void MakeCloud(object sim)
	{
		Transform cloud = default(Transform);
		// Random.value can return 1, giving index Length, which the modulo wraps to 0; with 3
		// templates, 0.5 * 3 = 1.5 picks index 1.
		cloud = defaultClouds[checked((int)(UnityEngine.Random.value * defaultClouds.Length) % defaultClouds.Length)];
		Vector3 position = default(Vector3);
		position = new Vector3(UnityEngine.Random.value * (cloudAreaMax.x - cloudAreaMin.x) + cloudAreaMin.x, UnityEngine.Random.value * (cloudAreaMax.y - cloudAreaMin.y) + cloudAreaMin.y, UnityEngine.Random.value * (cloudAreaMax.z - cloudAreaMin.z) + cloudAreaMin.z);
		cloud.transform.position = position;
		UnityRuntimeServices.Invoke(cloud.gameObject.GetComponent("EllipsoidParticleEmitter"), "Emit", new object[0], typeof(MonoBehaviour));
		// Only the Start pre-fill passes a positive sim, and every template is advanced, not just
		// the one that emitted.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", sim, 0)))
		{
			for (int i = 0; i < defaultClouds.Length; i = checked(i + 1))
			{
				UnityRuntimeServices.Invoke(defaultClouds[i].gameObject.GetComponent("EllipsoidParticleEmitter"), "Simulate", new object[1] { sim }, typeof(MonoBehaviour));
			}
		}
	}
}
