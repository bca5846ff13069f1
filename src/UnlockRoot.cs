/*
 * Queues newly unlocked items and shows them one at a time in a pop-up. Init copies the given ids
 * and shows the first; Use applies the front item to GameData and the player and moves on, while
 * Close moves on without applying it. When the queue empties, the pop-up closes and the home
 * screen's store red point is checked again.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Shows newly unlocked items one at a time. Negative ids are balls (wheels), where the sprite uses
/// the absolute value. Zero and above are trails, whose sprites are numbered from 1 as in LockedRoot.
/// </summary>
public class UnlockRoot : BasePopRoot
{
    public UISprite sprite;
    List<int> sprite_unlock_list = new List<int>();
    public void Init(List<int> unlock_list)
    {
        // An empty list leaves the queue and the pop-up as they were. The ids are copied so that
        // RemoveAt below never changes the caller's list.
        if(unlock_list.Count > 0)
        {
            sprite_unlock_list.Clear();
            for (int i = 0; i < unlock_list.Count; i++ )
            {
                sprite_unlock_list.Add(unlock_list[i]);
            }
            if (sprite_unlock_list[0] < 0)
            {
                // For example -3 shows UI_Customize_Ball03, and trail 0 shows
                // UI_Customize_Trail01.
                sprite.spriteName = "UI_Customize_Ball" + string.Format("{0:D2}", -sprite_unlock_list[0]);
            }
            else
            {
                sprite.spriteName = "UI_Customize_Trail" + string.Format("{0:D2}", sprite_unlock_list[0] + 1);
            }
            ScreenManager.Instance.ShowPop(this);
        }

    }
    public void Use()
    {

        // The front id is kept before RemoveAt so the player update at the end still knows which
        // kind was used, even after the pop-up has closed.
        int use_level = sprite_unlock_list[0];
        if (use_level >= 0)
        {
            GameData.Instance.setTrailNum(use_level, true);
            GameData.Instance.SetTrailShowed(use_level, true);
        }
        else
        {
            GameData.Instance.setWheelNum(-use_level, true);
            GameData.Instance.SetWheelShowed();
        }
        sprite_unlock_list.RemoveAt(0);
        if (sprite_unlock_list.Count > 0)
        {
            if (sprite_unlock_list[0] < 0)
            {
                sprite.spriteName = "UI_Customize_Ball" + string.Format("{0:D2}", -sprite_unlock_list[0]);
            }
            else
            {
                sprite.spriteName = "UI_Customize_Trail" + string.Format("{0:D2}", sprite_unlock_list[0] + 1);
            }
        }
        else
        {
            base.Close();
            GameManager.Instance.uiManager.homeRoot.JudgeStoreRedPoint();
        }
        if (use_level >= 0)
        {
            GameManager.Instance.getPlayer().UpdateTrail(true);
            if (GameData.Instance.isTrailVideoItems(use_level, true))
                GameManager.Instance.uiManager.storeRoot.ShowTrailSelected();
        }
        else
        {
            GameManager.Instance.getPlayer().UpdateWheel(true);
        }

    }


    public override void Close()
    {

        // Each close skips only the front item; base.Close runs only once the queue is empty, so a
        // close press steps through the remaining items.
        sprite_unlock_list.RemoveAt(0);
        if (sprite_unlock_list.Count > 0)
        {
            if (sprite_unlock_list[0]< 0)
            {
                sprite.spriteName = "UI_Customize_Ball" + string.Format("{0:D2}", -sprite_unlock_list[0]);
            }
            else
            {
                sprite.spriteName = "UI_Customize_Trail" + string.Format("{0:D2}", sprite_unlock_list[0] + 1);
            }
        }
        else
        {
            base.Close();
            GameManager.Instance.uiManager.homeRoot.JudgeStoreRedPoint();

        }
    }
  
}
