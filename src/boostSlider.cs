/*
 * Shows a boost meter as an Image fill that starts full and changes through setFill.
 */
using UnityEngine;
using UnityEngine.UI;

public class boostSlider : MonoBehaviour {

    public Image boostImage;

    void Start()
    {
        boostImage.fillAmount = 1 ;
    }


    public void setFill(float amount) {
        boostImage.fillAmount = amount;
    }
}
