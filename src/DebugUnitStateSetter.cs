/*
 * Holds editable unit stat fields and, at Start, caches the UnitObject and BaseCampObject on the
 * same GameObject; Update has an empty body.
 */
using UnityEngine;

public class DebugUnitStateSetter : MonoBehaviour
{
    private UnitObject m_unitObject;
    private BaseCampObject m_baseObject;

    public int lv;
    public int currentHP;
    public int currentMaxHP;
    public int HP;
    public int Attack;
    public float AttackSpeed;
    public float AttackRange;
    public float AttackAreaRange;
    public int SpecialAttackRate;
    public int SpecialAttack;
    public float SpecialAttackRange;
    public float SpecialAttackAreaRange;
    public float MoveSpeed;
    public bool ApplyStatus;
    public GameObject targetObject;
    public bool isDie;

    void Start () {
        m_unitObject = GetComponent<UnitObject>();
        m_baseObject = GetComponent<BaseCampObject>();
    }

    void Update () {
    }
}
