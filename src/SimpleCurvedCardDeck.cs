/*
 * Spreads cards along X by cardSpacing around offsett and bends them in depth with a cosine curve
 * scaled by curveStrength.
 */
using UnityEngine;

public class SimpleCurvedCardDeck : CardDeckInterface
{
	[Tooltip("Cosinus Curve strength ")]
	public float curveStrength = 3f;
	public float tweakX_factor = 1f;

	protected override void ReArrangeCards ()
	{
		float minSize = -sizeX / 2f;
		float maxSize = +sizeX / 2f;
		
		for (int i=0; i< cards.Count; i++) {
			
			float x =  (- i + offsett) * cardSpacing;
			
			
			// t maps x across sizeX to 0..1, so one full cosine period spans that width.
			float t = (x - minSize) / (maxSize - minSize); // 0..1
			
			Vector3 pos = new Vector3 (x * tweakX_factor, 0f, Mathf.Cos (t * Mathf.PI * 2f) * curveStrength);
			
			if (cards [i] != null) {
				cards [i].transform.localPosition = pos;
			}

		}

	}

	protected override void Init ()
	{
	}

 }
