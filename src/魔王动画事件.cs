/*
 * Animation-event hooks for the 魔王 attack. The start rolls a critical hit against the 破血狂攻 level.
 * The end either replays the attack once when is连击 is set or hands the turn over through isEnemy.
 */
using UnityEngine;

public class 魔王动画事件 : MonoBehaviour
{
    public void 魔王开始攻击()
    {
        // The int overload of Random.Range excludes its maximum, so the roll is 1–100. At level 30
        // there is a 30% chance of "暴击", and a level of 100 always produces it.
        if (Random.Range(1, 101) <= Data.data.list技能[0].破血狂攻)
        {
            GameManager.gm.魔王攻击结算("暴击");
        }
        else
        {
            GameManager.gm.魔王攻击结算("普攻");
        }
    }

    public void 魔王结束攻击()
    {
        if (GameManager.gm.is连击)
        {
            // is连击 is cleared before re-enabling, so the replayed attack ends through the else
            // branch. Turning the object off and on restarts its animation.
            GameManager.gm.is连击 = false;
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
        }
        else
        {
            GameManager.gm.isEnemy = true;
            this.gameObject.SetActive(false);
        }
    }
}
