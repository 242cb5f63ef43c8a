/*
 * Shows the player's health on a slider ranging up to maxHP and colours the fill by the gradient
 * at the fraction of health left.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{

    public Slider health;
    public Gradient gradientHP;
    public Image fillHP;

    void Start()
    {
        health.maxValue = GameManager.Instance.maxHP;
        health.value = GameManager.Instance.maxHP;
        fillHP.color = gradientHP.Evaluate(1f);
    }
    public void Update()
    {
        health.value = GameManager.Instance.currentHP;
        // For example, on a 0–100 slider, 25 HP samples the gradient at 0.25.
        fillHP.color = gradientHP.Evaluate(health.normalizedValue);
    }
}
