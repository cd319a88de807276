using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the card carousels: gathers the Card children in order, starts at startingIndex, turns
/// by a drag across the screen unless disabled, and each frame eases offsett towards index and
/// lays the cards out.
/// </summary>
public abstract class CardDeckInterface : MonoBehaviour
{
	public int startingIndex;
	public bool disabled;
	[Tooltip("Width of the deck, used by curved layouts")]
	public float sizeX = 10f;
	public float cardSpacing = 1f;
	public float cardMoveSpeed = 1f;

	protected List<Card> cards = new List<Card>();
	protected int index;
	protected float offsett;
	protected bool loop;

	private float dragStartX;

	protected abstract void Init();

	protected abstract void ReArrangeCards();

	// Eases offsett towards index; snaps within 0.01 so it does not approach forever.
	protected virtual void IndexUpdate()
	{
		offsett = Mathf.Lerp(offsett, index, 0.1f * cardMoveSpeed);
		if (Mathf.Abs(offsett - index) < 0.01f)
		{
			offsett = index;
		}
	}

	public int Size()
	{
		return cards.Count;
	}

	public Card GetCurrentCard()
	{
		if (index < 0 || index >= cards.Count)
		{
			return null;
		}
		return cards[index];
	}

	void Start()
	{
		cards = new List<Card>(GetComponentsInChildren<Card>());
		for (int i = 0; i < cards.Count; i++)
		{
			cards[i].id = i;
		}
		cards.Sort();
		Init();
		index = startingIndex;
		offsett = index;
		ReArrangeCards();
	}

	void Update()
	{
		if (!disabled)
		{
			if (Input.GetMouseButtonDown(0))
			{
				dragStartX = Input.mousePosition.x;
			}
			// A drag of more than a twentieth of the screen turns the deck by one card.
			if (Input.GetMouseButtonUp(0))
			{
				float dragX = Input.mousePosition.x - dragStartX;
				if (Mathf.Abs(dragX) > Screen.width * 0.05f)
				{
					index = index + (dragX > 0f ? 1 : -1);
					if (loop && cards.Count > 0)
					{
						index = (index + cards.Count) % cards.Count;
					}
					else
					{
						index = Mathf.Clamp(index, 0, cards.Count - 1);
					}
				}
			}
		}
		IndexUpdate();
		ReArrangeCards();
	}
} // end of CardDeckInterface
