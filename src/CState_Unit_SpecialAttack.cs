using UnityEngine;

// 유닛의 특수 공격: 두 번째 무기(Weapon1)와 special 애니메이션 (진행은 CState_Unit_Attack 과 같다)
public class CState_Unit_SpecialAttack : CState_Unit_Attack {

    /**
     * Constructor
     */
    public CState_Unit_SpecialAttack() : base(true){

    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
    }
}
