/*
 * Runs the radial action menu that opens around a selected cell in New_play. _get_hex_data selects
 * or toggles a cell and lays out one menu item per order in the cell's list. The action methods
 * forward to the cell's Hex_element and then close the menu. Start fills the ID-to-item dictionary
 * that the layout depends on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serialized pair used to fill the item dictionary from the inspector; item_ID must match a
/// Hex_order name.
/// </summary>
[System.Serializable]
public struct str_gb_pair//菜单s2g
{
    public string item_ID;
    public GameObject item_GB;
}
public class Hex_menu : MonoBehaviour
{
    public Play_stage_control Play_stage_control_this;
    public Hex_data The_HD_sellect;
    public List<GameObject> The_current_items;
    public Transform Items_can;
    public float items_distance;

    public Image Image_this;

    public Dismantle_control Dismantle_Control_this;
    public str_gb_pair[] str_Gb_Pairs_this;
    public Dictionary<string, GameObject> The_hex_menu_items=new Dictionary<string, GameObject>();
    public void _get_hex_data(Hex_data in_hexdata)
    {
        // Tapping the selected cell again toggles it. A new cell takes over: the previous cell
        // returns to its original parent and the new one is moved under the menu.
        if(in_hexdata==The_HD_sellect)
        {
            The_HD_sellect.is_sellected = !The_HD_sellect.is_sellected;
        }
        else
        {
            if (The_HD_sellect.Hex_Element_this!=null)
            {
                The_HD_sellect.is_sellected = false;
                The_HD_sellect.Hex_Element_this._set_ori_tranform();
            }
            The_HD_sellect = in_hexdata;
            The_HD_sellect.Hex_Element_this.transform.parent=transform;
            The_HD_sellect.is_sellected = true;
        }

        if (The_HD_sellect.is_sellected)
        {
            Items_can.localPosition = in_hexdata.Hex_Element_this.transform.localPosition;
            Image_this.enabled = true;
            for (int i = 0; i < The_current_items.Count; i++)//关闭上一格的菜单选项
            {
                The_current_items[i].SetActive(false);
            }
            The_current_items.Clear();//移除全部当前显示的菜单选项
            for (int i = 0; i < in_hexdata.mine_Orders_this.Length; i++)//添加全部当前的菜单选项
            {
                // Throws if an order's name has no item registered in Start.
                The_current_items.Add(The_hex_menu_items[in_hexdata.mine_Orders_this[i].ToString()]);
            }
            for (int i = 0; i < The_current_items.Count; i++)
            {
                The_current_items[i].SetActive(true);
                // Items go at the six hex directions scaled by items_distance; a seventh or later
                // item keeps its old position.
                switch (i)
                {
                    case 0:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_01 * items_distance;
                        break;
                    case 1:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_02 * items_distance;
                        break;
                    case 2:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_03 * items_distance;
                        break;
                    case 3:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_04 * items_distance;
                        break;
                    case 4:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_05 * items_distance;
                        break;
                    case 5:
                        The_current_items[i].transform.localPosition = Game_manager.hex_v2_06 * items_distance;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            _close_menu();
        }
    }
    public void _close_menu()
    {
        Image_this.enabled = false;
        foreach (KeyValuePair<string, GameObject> item in The_hex_menu_items)
        {
            item.Value.SetActive(false);
        }
        // Recomputes the orders so the next opening reflects the cell's new state.
        The_HD_sellect.Hex_Element_this._set_mine_order();
        The_HD_sellect.is_sellected = false;//清除传来的数据
    }
    public void _uncover_current_hex()
    {
        The_HD_sellect.Hex_Element_this._uncover();
        _close_menu();
    }
    public void _use_current_hex()
    {
        The_HD_sellect.Hex_Element_this._get_click();
        _close_menu();
    }
    public void _mark_this_hex()
    {
        The_HD_sellect.Hex_Element_this._mark_this_hex();
        _close_menu();
    }

    public void _dismantle_mine()
    {
        // A dismantle charge is used only if one is left. On a mine it opens the dismantle
        // control; on any other cell it just uncovers.
        if (Play_stage_control_this.Ca_Dismantle_count > 0)
        {
            Play_stage_control_this.Ca_Dismantle_count -= 1;
            if (The_HD_sellect.Hex_State_this == Hex_state_discover.Main_mine)
            {
                Dismantle_Control_this.gameObject.SetActive(true);
                Dismantle_Control_this._dismantle(The_HD_sellect);
            }
            else
            {
                The_HD_sellect.Hex_Element_this._uncover();
            }
        }
        _close_menu();
    }
    private void Start()
    {
        Image_this = transform.GetComponent<Image>();
        for (int i = 0; i < str_Gb_Pairs_this.Length; i++)
        {
            // Dictionary.Add throws on a repeated item_ID.
            The_hex_menu_items.Add(str_Gb_Pairs_this[i].item_ID, str_Gb_Pairs_this[i].item_GB);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
