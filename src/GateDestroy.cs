/*
 * Holds the upper and lower gate objects for two players. Each crash method destroys one player's
 * pair and plays a sound and a crush effect at a fixed screen position. Nothing happens outside a
 * running game or once that player's gate is gone. AllGateCrush crashes both players in turn.
 */
using UnityEngine;

public class GateDestroy : MonoBehaviour
{

	[System.Serializable]
	public class GateSet
	{
		public GameObject Up;
		public GameObject Down;
	}

	public GateSet	ref1P;
	public GateSet	ref2P;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDestroy()
	{
	}

	public void Gate1PCrash( int noEffect = 0 )
	{
        if (Singleton<gameBase>.GetInstance().IsNotInGame)
        {
            return;
        }

        if (gameObject == null)
        {
            return;
        }

		// Unity's overloaded == is true for a destroyed object, so a second crash call for this
		// player returns here and plays no sound or effect.
		if (ref1P.Up.gameObject == null)
		{
			return;
		}

		if ( !Application.isPlaying)
		{
			return;
		}


		//effekt
		//SE
		App.Sound.PlaySE("ITEM", -1.0f );
		// The effect position is fixed per player: 1P uses y 282, while 2P uses y 46 at the same x
		// and z.
		Singleton<gameBase>.GetInstance().effect_GateCrush(new Vector3(636.0f, 282.0f,-50.0f));

		GateDestroy.GateSet p = ref1P;

		//destroy obj
		if (p.Up.gameObject != null)
		{
			// Down is destroyed together with Up and is not checked on its own.
			Destroy(p.Up.gameObject);
			Destroy(p.Down.gameObject);
		}
	}

	public void Gate2PCrash( int noEffect = 0 )
	{
        if (Singleton<gameBase>.GetInstance().IsNotInGame)
        {
            return;
        }

        if (gameObject == null)
        {
            return;
        }

		if (ref2P.Up.gameObject == null)
		{
			return;
		}

		if (!Application.isPlaying)
		{
			return;
		}

		//effekt
		//SE
		App.Sound.PlaySE("ITEM", -1.0f);
		Singleton<gameBase>.GetInstance().effect_GateCrush(new Vector3(636.0f, 46.0f, -50.0f));

		GateDestroy.GateSet p = ref2P;

		//destroy obj
		if (p.Up.gameObject != null)
		{
			Destroy(p.Up.gameObject);
			Destroy(p.Down.gameObject);
		}
	}

	/// <summary>
	/// The two calls are independent, so a gate already gone for one player does not stop the other
	/// player's crash.
	/// </summary>
	public void AllGateCrush()
	{
		Gate1PCrash(0);
		Gate2PCrash(0);
	}

}
