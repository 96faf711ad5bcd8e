using UnityEngine;

/// <summary>
/// One shop row for an item already owned: shows its name, icon and bonus, and equips it into the
/// slot for its kind. GetStates and OffEquier have no callers in this class. OffEquier is reached
/// by SendMessage by name, so renaming it breaks that call.
/// </summary>
public class ItemEquier : MonoBehaviour {

    public UIAtlas atlas;
    public UISprite icon;
    public UILabel name;
    public UILabel deteal;
    public UILabel text;
    public UISprite detelIcon;

    public GameObject BuyButton;

    public SoundController soundController;

    public Color defaltColor;
    public Color outlinedefaltColor;
    public Color tintColor;
    public Color outlineColor;

    private int item_Num;
    private int type;
    bool haveFlg = false;

    void GetStates(int num)
    {
        if (GlobalParam.langage == LANGAGE.JAPANESE)
        {
            text.text = "装備";
        }
        else
        {
            text.text = "Equip";
        }

        //ボタンを音を出すのに必要
        soundController = GameObject.FindWithTag("SoundController").GetComponent<SoundController>();

        item_Num = num;

        //自分が嵌めている数字と一致させる
        icon.spriteName = "item_" + num.ToString();

        //名前
        if (GlobalParam.langage == LANGAGE.JAPANESE)
        {
            name.text = ItemParam.ItemName[num];
        }
        else
        {
            name.text = ItemParam.ItemNameEn[num];
        }

        //アイコン変更
        if (ItemParam.ItemState[num, 2] == 0)
        {
            string pic_string = "Icon_energy";

            int icon_height = atlas.GetSprite(pic_string).height;
            int icon_width = atlas.GetSprite(pic_string).width;

            detelIcon.spriteName = pic_string;
            detelIcon.height = icon_height;
            detelIcon.width = icon_width;
        }

        //効果
        deteal.text = "+" + ItemParam.ItemState[num, 0].ToString();

        // Column 2 is 0 for items 0-20 and 1 for items 21-41. It picks the eqierItem slot, so one
        // item per kind is equipped.
        type = ItemParam.ItemState[item_Num, 2];

        //装備したか
        EquierCheck();

        //ボタンの状態
        ButtonEnable();
    }

    //ボタンが押されたら
    public void ByuCheck()
    {
        // The slot must be written before OutItem. OutItem clears the equipped look on every row
        // whose item is no longer in its slot. EquierCheck then marks this row, because the slot
        // now matches.
        GlobalParam.eqierItem[type] = item_Num;

        GetState.SetPlayerState();

        OutItem();

        EquierCheck();

        ButtonEnable();

        soundController.SoundPlay(1);
    }

    /// <summary>
    /// haveFlg is only ever set here. Only OffEquier clears it.
    /// </summary>
    void EquierCheck()
    {
        if (GlobalParam.eqierItem[type] == item_Num)
        {
            haveFlg = true;
        }
    }

    //ボタンが押せるか
    void ButtonEnable()
    {
        if (haveFlg)
        {
            BuyButton.GetComponent<UIButton>().isEnabled = false;

            //色を変える
            if (GlobalParam.langage == LANGAGE.JAPANESE)
            {
                text.text = "装備中";
            }
            else
            {
                text.text = "Equipped";
            }
            text.color = tintColor;
            text.effectColor = outlineColor;

        }
    }

    void OutItem()
    {
        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");

        foreach (GameObject obj in items)
        {
            // Every object tagged "Item" gets this. Each one resets only if its own haveFlg is
            // set and its item has left its slot.
            obj.SendMessage("OffEquier");
        }
    }

    //今装備している装飾だったら
    void OffEquier()
    {
        if (haveFlg && GlobalParam.eqierItem[type] != item_Num)
        {
            //色を戻す
            BuyButton.GetComponent<UIButton>().isEnabled = true;
            if (GlobalParam.langage == LANGAGE.JAPANESE)
            {
                text.text = "装備";
            }
            else
            {
                text.text = "Equip";
            }
            haveFlg = false;
            text.color = defaltColor;
            text.effectColor = outlinedefaltColor;

        }
    }

}
