/*
 * Builds and manages the history list. Start instantiates one Record_item per entry in
 * Game_manager.Records, keeping every item in Record_Items and the visible subset in
 * Records_to_display. The dropdown filter rebuilds the visible subset and asks the container to
 * resize. The sort methods reorder that subset and push the order into the hierarchy through
 * sibling indices. _delet_all destroys every item and clears the stored records. Sorting acts only
 * on what the last filter left visible.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Record_items_manager : MonoBehaviour
{
    [Tooltip("记录元素预制体")]
    public GameObject Item_prb;
    [Tooltip("记录元素容器")]
    public Transform Items_Can;

    [Tooltip("模式筛选")]
    public Dropdown Dropdown_mode;

    [Tooltip("结果筛选")]
    public Dropdown Dropdown_result;
    /// <summary>
    /// Subset currently shown: filled by _item_creat, rebuilt by the filter and reordered by the
    /// sort methods.
    /// </summary>
    private List<Record_item> Records_to_display=new List<Record_item>();
    /// <summary>
    /// Every created item, shown or hidden; the filter scans this list.
    /// </summary>
    public List<Record_item> Record_Items=new List<Record_item>();
    private void _item_creat()
    {
        Debug.Log("创建记录元素");
        for (int i = 0; i < Game_manager.Records.Count; i++)
        {
            GameObject Item_GB = GameObject.Instantiate(Item_prb, Items_Can);
            Record_item Item_this = Item_GB.GetComponent<Record_item>();
            Item_this.Record_this = Game_manager.Records[i];
            Item_this._set_item_data();
            Records_to_display.Add(Item_this);
            Record_Items.Add(Item_this);
        }
    }

    public void _sort_by_ID()
    {
        // Returns 1 when left is older, so newer dates come first.
        Records_to_display.Sort(delegate (Record_item left, Record_item right)
        {
            if (left.Record_this.date<right.Record_this.date)
            {
                return 1;
            }
            else if (left.Record_this.date == right.Record_this.date)
            {
                return 0;
            }
            return -1;
        });
        _sort_item();
    }
    public void _sort_by_mode()
    {
        // Ascending by the enum's numeric value; cost time and result sort the same way.
        Records_to_display.Sort(delegate (Record_item left, Record_item right)
        {
            if (left.Record_this.Game_Mode_record > right.Record_this.Game_Mode_record)
            {
                return 1;
            }
            else if (left.Record_this.Game_Mode_record == right.Record_this.Game_Mode_record)
            {
                return 0;
            }
            return -1;
        });
        _sort_item();
    }
    public void _sort_by_cost_time()
    {
        Records_to_display.Sort(delegate (Record_item left, Record_item right)
        {
            if (left.Record_this.cost_time > right.Record_this.cost_time)
            {
                return 1;
            }
            else if (left.Record_this.cost_time == right.Record_this.cost_time)
            {
                return 0;
            }
            return -1;
        });
        _sort_item();
    }
    public void _sort_by_score()
    {
        Records_to_display.Sort(delegate (Record_item left, Record_item right)
        {
            // Inverted comparison, so higher scores come first.
            if (left.Record_this.score < right.Record_this.score)
            {
                return 1;
            }
            else if (left.Record_this.score == right.Record_this.score)
            {
                return 0;
            }
            return -1;
        });
        _sort_item();
    }
    public void _sort_by_result()
    {
        Records_to_display.Sort(delegate (Record_item left, Record_item right)
        {
            if (left.Record_this.Game_Result_record > right.Record_this.Game_Result_record)
            {
                return 1;
            }
            else if (left.Record_this.Game_Result_record == right.Record_this.Game_Result_record)
            {
                return 0;
            }
            return -1;
        });
        _sort_item();
    }
    void _sort_item()
    {
        for (int i = 0; i < Records_to_display.Count; i++)
        {
            // Sibling index i puts the item at child position i under its parent, so the hierarchy
            // order matches the sorted list.
            Records_to_display[i].transform.SetSiblingIndex(i);
        }
    }
    public void _get_items_to_display()
    {
        Records_to_display.Clear();
        for (int i = 0; i < Record_Items.Count; i++)
        {
            // Every item is hidden first; only those added to the subset are shown again below.
            Record_Items[i].gameObject.SetActive(false);
            // Dropdown value 0 means no filter, and value n selects the enum member whose numeric
            // value is n-1, compared through GetHashCode, which matches that value for an
            // int-backed enum. Example: mode dropdown 2 with result 0 keeps records whose mode
            // value is 1.
            if (Dropdown_mode.value != 0 && Dropdown_result.value != 0)
            {
                if (Record_Items[i].Record_this.Game_Mode_record.GetHashCode() == Dropdown_mode.value - 1 && Record_Items[i].Record_this.Game_Result_record.GetHashCode() == Dropdown_result.value - 1)
                {
                    Records_to_display.Add(Record_Items[i]);
                }
            }
            else
            {
                if (Dropdown_mode.value == 0 && Dropdown_result.value != 0)
                {
                    if (Record_Items[i].Record_this.Game_Result_record.GetHashCode() == Dropdown_result.value - 1)
                    {
                        Records_to_display.Add(Record_Items[i]);
                    }
                }
                if (Dropdown_mode.value != 0 && Dropdown_result.value == 0)
                {
                    if (Record_Items[i].Record_this.Game_Mode_record.GetHashCode() == Dropdown_mode.value - 1)
                    {
                        Records_to_display.Add(Record_Items[i]);
                    }
                }
                if (Dropdown_mode.value == 0 && Dropdown_result.value == 0)
                {
                    Records_to_display.Add(Record_Items[i]);
                }
            }
        }


        for (int i = 0; i < Records_to_display.Count; i++)
        {
            Records_to_display[i].gameObject.SetActive(true);
        }
        // SendMessage calls any _set_scale method on the container's components, such as
        // Scale_adapt's, so its height follows the visible row count; by default it logs an error
        // if no receiver exists.
        Items_Can.SendMessage("_set_scale");
    }
    public void _delet_all()
    {
        for (int i = 0; i < Record_Items.Count; i++)
        {
            Destroy(Record_Items[i].gameObject);
        }
        Record_Items.Clear();
        Records_to_display.Clear();
        // Clears Game_manager's stored records as well as the UI items.
        Game_manager._clear_all_record();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Items are built only here, from the records present at Start.
        _item_creat();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
