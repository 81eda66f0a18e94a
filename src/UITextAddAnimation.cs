/*
 * Counts the displayed number up toward a target shared through a static field, in growing jumps
 * every 0.05 s. Every fifth frame count, FixedUpdate starts the count and the tween if the values
 * differ and no count is running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UITextAddAnimation : MonoBehaviour {

    public UITween textanim;
    public Text showtext;

    private int step = 1;
    public int nowNum = 0;
    /// <summary>
    /// Static, so PlayAddAnim sets the target for every instance at once.
    /// </summary>
    static int targetnum = 0;
    bool isPlaying;

    public static void PlayAddAnim(int addnum)
    {
        targetnum = (addnum);
        
    }

    void Start()
    {
        showtext.text = "0";
        targetnum = 0;
    }

    IEnumerator StartTextAnim()
    {
        int soundcount = 0;
        while (nowNum<targetnum)
        {
            yield return new WaitForSeconds(0.05f);
            // Step becomes 2*step+1, giving 3, 7, 15, 31, so nowNum reads 3, 10, 25, 56. The last
            // jump can overshoot, and the line after the loop snaps to the target. A target below
            // nowNum skips the loop and snaps straight away.
            step += step+1;
            nowNum += step;
            showtext.text = nowNum.ToString();
            soundcount++;
            // The reward sound plays on every eleventh increment.
            if (soundcount > 10)
            {
                soundcount =0;
                MasterAudio.PlaySound("reward");
            }
        }
        nowNum = targetnum;
        showtext.text = nowNum.ToString();
        isPlaying = false;
    }

    void FixedUpdate()
    {
        if (Time.frameCount % 5 == 0)
        {
            if (nowNum != targetnum && !isPlaying)
            {
                isPlaying = true;
                step = 1;
                textanim.Show();
                StartCoroutine(StartTextAnim());
                
            }
        }
    }
}
