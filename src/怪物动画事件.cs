using UnityEngine;

/// <summary>
/// Animation-event hooks: the attack start runs GameManager's monster attack resolution, and the
/// attack end sets isPlayer and deactivates this object.
/// </summary>
public class 怪物动画事件 : MonoBehaviour
{
    public void 怪物开始攻击()
    {
        GameManager.gm.怪物攻击结算();
    }

    public void 怪物结束攻击()
    {
        GameManager.gm.isPlayer = true;
        this.gameObject.SetActive(false);
    }
}
