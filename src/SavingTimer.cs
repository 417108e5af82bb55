/*
 * Animates a four-dot loading indicator: every 0.3 seconds the fully opaque dot moves one place
 * along, with the dot before it at half opacity and the rest faint.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavingTimer : MonoBehaviour
{

    /// <summary>
    /// Starts at 0 but is incremented before the switch, so the first step shows case 1 and the
    /// cycle then runs 1, 2, 3, 0.
    /// </summary>
    private int dotNumber;
    public Image[] dots = new Image[4];
    private float timer = 0.3f;

    private void Update()
    {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            dotNumber += 1;
            switch (dotNumber)
            {
                // Lights dot 0 and leaves dot 3, the one lit before it, at half opacity, which
                // closes the loop.
                case 0:
                    dots[0].color = new Color(255,255,255, 1);
                    dots[1].color = new Color(255,255,255, 0.1f);
                    dots[2].color = new Color(255,255,255, 0.1f);
                    dots[3].color = new Color(255,255,255, 0.5f);
                    break;

                case 1:
                    dots[0].color = new Color(255, 255, 255, 0.5f);
                    dots[1].color = new Color(255, 255, 255, 1);
                    dots[2].color = new Color(255, 255, 255, 0.1f);
                    dots[3].color = new Color(255, 255, 255, 0.1f);
                    break;

                case 2:
                    dots[0].color = new Color(255, 255, 255, 0.1f);
                    dots[1].color = new Color(255, 255, 255, 0.5f);
                    dots[2].color = new Color(255, 255, 255, 1);
                    dots[3].color = new Color(255, 255, 255, 0.1f);
                    break;

                case 3:
                    dots[0].color = new Color(255, 255, 255, 0.1f);
                    dots[1].color = new Color(255, 255, 255, 0.1f);
                    dots[2].color = new Color(255, 255, 255, 0.5f);
                    dots[3].color = new Color(255, 255, 255, 1);
                    // Reset to -1 so that the next increment lands on case 0.
                    dotNumber = -1;
                    break;
            }
            // Resetting instead of adding 0.3 drops any overshoot, so each step lasts at least 0.3
            // seconds.
            timer = 0.3f;
        }
    }
}
