/*
 * Holds one star-goal reward entry: the stars to reach, the reward amount and kind, a grade and an
 * index. The constructor sets all of them; only targetValue can be changed later, through its
 * CSecureVar-backed public setter.
 */
using UnityEngine;
using CytaVan;

public class StarAchievementData : ListDataBase {
	protected CytaVan.CSecureVar<int> 	se_targetValue = new CytaVan.CSecureVar<int>();	// 목표값 // 별 몇개
	
	public StarAchievementData(int index, int rewardValue, TakeType rewardType, int targetValue, int grade){
		this.index = index;

		this.rewardValue = rewardValue;
		this.rewardType = rewardType;

		this.targetValue = targetValue;
		this.grade = grade;
	}

	// 보상 양
	public int rewardValue { get; private set; }

	// 보상 종류
	public TakeType rewardType { get; private set; }

	// 목표값
	public int targetValue { get { return se_targetValue.Get(); } set { se_targetValue.Set(value); } }

	// 레벨
	public int grade { get; private set; }

	// Index, Stage Prefix Assets 번호
	public int index { get; private set; }
}
