using UnityEngine;

/// <summary>
/// Arranges cards on a horizontal ring in the local XZ plane and rotates the ring toward the
/// selected index by easing the fractional offsett on each call. Card positions follow offsett, so
/// the ring turns smoothly rather than jumping.
/// </summary>
public class RingCardDeck : CardDeckInterface
{
    [Tooltip("Ring card deck radius")]
    public float radius = 5f;

    protected override void Init()
    {
        loop = true;
    }

    protected override void ReArrangeCards()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            float radians = (i - offsett) / Size() * Mathf.PI * 2f;
            // Y stays 0, so the ring lies flat; with Size() of 4, card 2 at offsett 0 sits at (0,
            // 0, radius).
            Vector3 pos = new Vector3(Mathf.Sin(radians), 0f, Mathf.Cos(radians)) * -radius;

            if (cards[i] != null)
            {
                cards[i].transform.localPosition =
                    pos;
            }
        }
    }

    protected override void IndexUpdate()
    {
        if (index < 0)
        {
            index = 0;
        }
        if (index > cards.Count - 1)
        {
            index = cards.Count - 1;
        }

        if (cards.Count <= 0)
        {
            return;
        }

        float targetAngle = ((float)index / cards.Count) * 360f;

        // offsett is in card units; with 8 cards, an offsett of 2 is 90 degrees, the same scale as
        // targetAngle.
        float currentAngle = ((offsett / cards.Count) * 360f);

        if (currentAngle != targetAngle)
        {
            if (currentAngle < targetAngle)
            {
                // LerpAngle covers 0.1 times cardMoveSpeed of the remaining gap, with that factor
                // capped at 1.
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, 0.1f * cardMoveSpeed);

                if ((targetAngle - currentAngle) < 0.01f)
                {
                    currentAngle = targetAngle;
                }
            }
            if (currentAngle > targetAngle)
            {
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, 0.1f * cardMoveSpeed);

                if ((currentAngle - targetAngle) < 0.01f)
                {
                    currentAngle = targetAngle;
                }
            }

            offsett = (currentAngle / 360f) * cards.Count;
        }
    }
}
