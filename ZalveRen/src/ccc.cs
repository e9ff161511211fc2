using UnityEngine;

public class ccc : MonoBehaviour
{
    public Animation Anim;
    public Animation Anim2;

    void Update()
    {
        // True only on the frame the key goes down, so holding it starts both animations once.
        if (Input.GetKeyDown(KeyCode.UpArrow)) //кнопка для запуска предварительной анимации перед выигрышной
        {
            Anim.Play("New Animation");
            Anim2.Play("CarAnim");
        }
    }
}
