/*
 * Drives one shop row: GetStates fills the icon, localized name, bonus and price from the
 * ItemParam row for the given item number, then HaveCheck and ButtonEnable set the buy button.
 * ByuCheck buys when the player's gold covers the price, saves ownership, and reruns the same two
 * checks. haveFlg is only ever set to true here.
 */
using UnityEngine;

public class ItemPlate : MonoBehaviour {

    public UIAtlas atlas;
    public UISprite icon;
    public UILabel name;
    public UILabel deteal;
    public UILabel gold;
    public UILabel text;
    public UISprite detelIcon;

    public GameObject BuyButton;

    //テクストカラーを買った時になったほうと、まだ買ってない時の色を入れとく
    public Color tintColor;
    public Color outlineColor;
    public Color defailTintColor;
    public Color defailOutlineColor;

    private int item_Num;
    bool haveFlg = false;

    public SoundController soundController;

    void GetStates(int num)
    {
        //語学設定用
        if (GlobalParam.langage == LANGAGE.JAPANESE)
        {
            text.text = "購入";
        }
        else
        {
            text.text = "Buy";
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
            // Only slot type 0 swaps in the energy icon, resized to the atlas sprite's own size;
            // other types keep the sprite already set on detelIcon.
            string pic_string = "Icon_energy";

            int icon_height = atlas.GetSprite(pic_string).height;
            int icon_width = atlas.GetSprite(pic_string).width;

            detelIcon.spriteName = pic_string;
            detelIcon.height = icon_height;
            detelIcon.width = icon_width;
        }

        //効果
        deteal.text = "+" + ItemParam.ItemState[num, 0].ToString();

        //価格
        gold.text = ItemParam.ItemState[num, 1].ToString()+"G";

        //買ったか
        HaveCheck();

        //ボタンの状態
        ButtonEnable();
    }

    //ボタンが押されたら
    public void ByuCheck()
    {
        // The comparison is inclusive, so exactly enough gold buys the item: with 300 gold, item 2
        // at 300G succeeds and leaves 0.
        if (GlobalParam.haveGold >= ItemParam.ItemState[item_Num, 1])
        {
            // Ownership is recorded both in memory and in PlayerPrefs under the key "HaveItem"
            // plus the number, e.g. "HaveItem5".
            GlobalParam.HaveItem[item_Num] = 1;
            GlobalParam.haveGold -= ItemParam.ItemState[item_Num, 1];

            //保存
            PlayerPrefs.SetInt("HaveItem" + item_Num, 1);

            GetState.SetPlayerState();

            soundController.SoundPlay(0);

            //商人にお金かかったからHaveGoldBoard更新しろーーって言っている
            GameObject.FindWithTag("Trader").SendMessage("BuyItem");
        }
        // Runs whether or not the purchase went through, so a failed attempt still refreshes the
        // button state.
        HaveCheck();
        ButtonEnable();
    }

    void HaveCheck()
    {
        if (GlobalParam.HaveItem[item_Num] != 0)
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

            //買ったー
            if (GlobalParam.langage == LANGAGE.JAPANESE)
            {
                text.text = "購入済";
            }
            else
            {
                text.text = "Purchased";
            }
            text.color = tintColor;
            text.effectColor = outlineColor;

        }
        //お金足りねーー
        else if (GlobalParam.haveGold < ItemParam.ItemState[item_Num, 1])
        {
            // An unaffordable item is disabled but keeps its Buy text, only recoloured; it is not
            // rechecked until GetStates or ByuCheck runs on this row again.
            BuyButton.GetComponent<UIButton>().isEnabled = false;
            text.color = defailTintColor;
            text.effectColor = defailOutlineColor;
        }
    }

}
