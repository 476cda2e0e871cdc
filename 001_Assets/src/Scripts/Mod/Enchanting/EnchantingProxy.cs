/*
 * Holds the enchanting state: the equipment being enchanted, its current experience, and the
 * chosen materials, each an id with a count and the experience one unit gives. Adding or removing
 * a material adjusts the experience by that unit value and sends an update note with
 * Select_Material. Sending the enchant request packs the chosen list into message 15537, and a
 * reply on the same id with error code 0 clears the list and reports success. The list and the
 * listener are created on register and dropped on remove, so material calls before registration or
 * after removal find no list.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

public class EnchantingProxy : Proxy
{
    public static string NAME = "EnchantingProxy";
    /// <summary>
    /// 选择的材料
    /// </summary>
    private List<EnchantingMaterialInfo> _materials;

    /// <summary>
    /// 当前强化的装备
    /// </summary>
    private EnchantingTplItem _currentEnchatingEquip;
    private int _currentEquipMaxExp;         //当前最大强化经验值
    private int _currentEquipExp;            //当前经验值

    public EnchantingTplItem currentEnchatingEquip { get { return _currentEnchatingEquip; } }

    public int currentEquipExp
    {
        get { return _currentEquipExp; }
        set { _currentEquipExp = value; }
    }

    private ItemGoods _currentSelectMaterial;

    public ItemGoods currentSelectMaterial { get { return _currentSelectMaterial; } }

    public EnchantingProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        _materials = new List<EnchantingMaterialInfo>();
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;

        ProtocolManager.AddListener<PtAction>(15537, _OnEnchangtingDown);
    }

    public override void OnRemove()
    {
        ClearAllMaterials();
        _materials = null;
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;

        ProtocolManager.RemoveListener<PtAction>(15537, _OnEnchangtingDown);
    }

    private void _OnEnchangtingDown(int errCode)
    {
        Debug.Log(errCode);
        if (errCode == 0)
        {
            ClearAllMaterials();
            this.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Success, 0 });
        }
    }

    public void AddMaterials(int id, int exp, ItemGoods SelectMaterial)
    {
        if (_materials.Exists(item => item.Id == id))
        {
            // A repeated id raises the count of its existing entry instead of adding a second one.
            _materials.Find(item => item.Id == id).count++;
        }
        else
        {
            var meterialItem = new EnchantingMaterialInfo()
            {
                count = 1,
                enchantingExp = exp,
                Id = id
            };

            _materials.Add(meterialItem);
        }

        _currentSelectMaterial = SelectMaterial;
        currentEquipExp = currentEquipExp + exp;

        this.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material, 0 });
    }

    public void SubMaterials(int id)
    {
        if (_materials.Exists(item => item.Id == id))
        {
            var currentMeterial = _materials.Find(item => item.Id == id);
            // Subtracts one unit's experience, and the entry is dropped when its count reaches
            // zero. An unknown id changes nothing, but it still clears the selected material and
            // sends the update.
            currentEquipExp = currentEquipExp - currentMeterial.enchantingExp;

            currentMeterial.count--;
            if (currentMeterial.count <= 0)
            {
                _materials.Remove(currentMeterial);
            }
        }

        _currentSelectMaterial = null;

        this.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material, 0 });
    }

    /// <summary>
    /// 材料的总经验
    /// </summary>
    public int GetAllMaterialsExp()
    {
        int exp = 0;
        _materials.ForEach(item =>
        {
            // For example, two units of 30 and one of 50 give 110.
            exp += item.enchantingExp * item.count;
        });

        return exp;
    }

    /// <summary>
    /// 清除当前选择的材料
    /// </summary>
    public void ClearAllMaterials()
    {
        _materials.Clear();
    }

    /// <summary>
    /// 设置当前强化的装备
    /// </summary>
    public void SetCurrentEquipInfo(EnchantingTplItem equip, int currentExp)
    {
        _currentEnchatingEquip = equip;
        // Leaves the chosen materials as they are.
        _currentEquipExp = currentExp;
    }

    /// <summary>
    /// 当前装备强化需要的总经验
    /// </summary>
    public int GetCurrentEquipAllEnchantingExp()
    {
        // SetCurrentEquipInfo must have set an equipment first.
        _currentEquipMaxExp = _currentEnchatingEquip.GetAllExp();

        return _currentEquipMaxExp;
    }

    /// <summary>
    /// 当前等级超出经验
    /// </summary>
    public int GetCurrentLevelExp()
    {
        var lvlUpExpArr = _currentEnchatingEquip.GetNeedEnchantingExp();
        var exceedExp = _currentEquipExp;

        // Walks the per-level costs in order, subtracting each one that still fits. For costs
        // [100, 200] and 250 experience: 250 - 100 = 150, then 200 does not fit, so 150 is
        // returned.
        for (int i = 0; i < lvlUpExpArr.Length; i++)
        {
            if (exceedExp - lvlUpExpArr[i] >= 0)
            {
                exceedExp -= lvlUpExpArr[i];
            }
        }

        return exceedExp;
    }

    /// <summary>
    /// 发送强化消息
    /// </summary>
    public void SendEnchantingEquip(byte type, int heroId, byte equipPos)
    {
        ProtocolManager.instance.SendMessage(15537, new EnchantingEquipUp()
        {
            type = type,
            equipPos = equipPos,
            heroTplId = heroId,
            materials = _materials.ConvertAll(item => new EnchantingMaterial { itemId = item.Id, itemCount = item.count }).ToArray()
        });
    }

    public class EnchantingMaterialInfo
    {
        public int Id;
        public int count;
        public int enchantingExp;
    }
}
