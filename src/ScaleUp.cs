/*
 * Plays a two-phase effect. First the object grows linearly from zero to a uniform scale of 3440
 * over scaleUpTime seconds. Then fadeSprite's alpha falls from 1 to 0 over fadeDown seconds and
 * the object is deactivated. lastTime marks the start of the current phase, and ActivateScale
 * restarts from phase one.
 */
using UnityEngine;

public class ScaleUp : MonoBehaviour
{
    public UISprite fadeSprite;
    private bool isScaling = true;
    private double lastTime = 0;

    public float scaleUpTime = 1.0f;
    public float fadeDown = 3.0f;

    void Start()
    {
        ActivateScale();
    }

    public void ActivateScale()
    {
        lastTime = Time.time;
        isScaling = true;

        transform.localScale = new Vector3(0, 0, 0);
        fadeSprite.color = new Color(1f, 1f, 1f, 1f);
    }

    void Update()
    {
        if (isScaling)
        {
            if (Time.time - lastTime > scaleUpTime)
            {
                lastTime = Time.time;
                isScaling = false;

                transform.localScale = new Vector3(3440f, 3440f, 3440f);
            }
            else
            {
                // At 0.25 s into a 1 s scale-up, the factor is 0.25, which gives a scale of 860.
                float currentScale = Mathf.Lerp(0f, 1f, (float)(Time.time - lastTime) / scaleUpTime) * 3440f;
                transform.localScale = new Vector3(currentScale, currentScale, currentScale);
            }
        }
        else
        {
            //start fading the sprite down
            if (Time.time - lastTime > fadeDown)
            {
                lastTime = Time.time;
                // Deactivating stops Update. ActivateScale doesn't reactivate the object, so the
                // object must be set active again before the effect plays.
                gameObject.SetActive(false);
            }
            else
            {
                // For example, 1.5 s into a 3 s fade gives alpha 0.5.
                float alpha = Mathf.Lerp(1f, 0f, (float)(Time.time - lastTime) / fadeDown);
                fadeSprite.color = new Color(1f, 1f, 1f, alpha);
            }
        }
    }
}
