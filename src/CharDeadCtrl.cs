/*
 * Swaps the character's main texture between an idle look and a dead look; CharDeadSet picks which
 * one, and Start shows the live one.
 */
using UnityEngine;

public class CharDeadCtrl : MonoBehaviour
{
	public Texture IdleTexture;
	public Texture DeadTexture;

	Renderer m_Renderer;

	void Start()
	{
		m_Renderer = gameObject.GetComponent<Renderer>();
		CharDeadSet(false);
	}

	public void CharDeadSet(bool Dead)
	{
		if (Dead == true)
		{
			DeadGo();
		}

		if (Dead == false)
		{
			LiveGo();
		}
	}

	public void DeadGo()
	{
		// Fetching the Renderer here lets the call work even if it arrives before Start.
		m_Renderer = gameObject.GetComponent<Renderer>();
		m_Renderer.material.mainTexture = DeadTexture;
	}

	public void LiveGo()
	{
		m_Renderer = gameObject.GetComponent<Renderer>();
		m_Renderer.material.mainTexture = IdleTexture;
	}
}
