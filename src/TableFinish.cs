/*
 * Shows an end-of-round results table. Init hides the spine object, moves the table to y 8 and
 * shrinks every medal to zero. Activate then fills in both counts, plays a fanfare picked by
 * countP and slides the table down. After that, nested tween callbacks pop in the two counters and
 * then the medals one at a time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class TableFinish : MonoBehaviour
{
    public Transform tableTransform;
    public Text countFire;
    public Text countPersone;
    public Transform countF_ob;
    public Transform countP_ob;
    public GameObject btn;
    public Transform[] medals;
    public GameObject spine;
    public AudioSource fanfar;
    public AudioSource fanfarNot;
    public AudioClip din;
    int countMedal;

    public void Init()
    {
        spine.SetActive(false);     
        // Init should run before Activate, so DOMoveY(0, 1) slides the table down from y 8 over
        // one second.
        tableTransform.position = new Vector3(0, 8, -5);
        for(int i=0;i<medals.Length;i++)
        {
            medals[i].localScale =Vector2.zero;
        }
    }

    public void Activate(int countF, int countP)
    {
        countFire.text = "x"+countF;
        countPersone.text="x"+countP;

        countF_ob.localScale = Vector2.zero;
        countP_ob.localScale = Vector2.zero;
        // A countP of 6 or more shows spine and plays fanfar; any lower value plays fanfarNot.
        if (countP>=6) { spine.SetActive(true);
           AudioController.PlaySound(fanfar.clip);
        }
        else
        {
            AudioController.PlaySound(fanfarNot.clip);
        }
        tableTransform.DOMoveY(0, 1).OnComplete(() =>
        {
            countF_ob.DOScale(new Vector2(0.013f, 0.013f), 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                countP_ob.DOScale(new Vector2(0.013f, 0.013f), 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    // Each medal's check sits inside the previous medal's callback. Medal 0 needs
                    // either count of at least 4, medal 1 needs either count to be exactly 6, and
                    // medal 2 needs both to be 6. For example, countF 6 and countP 3 shows medals
                    // 0 and 1.
                    if (countP >= 4||countF>=4 )
                        medals[0].DOScale(Vector2.one, 0.2f).SetEase(Ease.OutBounce).OnComplete(() =>
                    {
                        AudioController.PlaySound(din);
                        if(countP==6||countF == 6)
                            medals[1].DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
                        {
                            AudioController.PlaySound(din);
                            if (countF == 6 && countP == 6)
                                medals[2].DOScale(Vector2.one, 0.5f).SetEase(Ease.OutBounce).OnComplete(() =>
                            {
                                AudioController.PlaySound(din);
                            });
                        });
                    });
                });
            });
        });

    }
}
