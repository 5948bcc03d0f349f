// 被アフターケア時の敵の処理インターフェース
public interface IAfterCare
{
	/// <summary>
	/// IDs of the after-care steps (the AfterID of an enemy think script).
	/// </summary>
	public enum eIndex
	{
		/// <summary>
		/// Every member after this one takes an implicit value one higher than the member before
		/// it, so the order sets the numbers. For example, CounterEqualTwo is 7, not 2, and
		/// CounterMinusNine is 30. Inserting a member shifts every later value.
		/// </summary>
		AfterCareJump = 0,
		CounterPlus,
		CounterMinus,
		CounterEqualZero,
		CounterEqualOne,
		ResetDamageCounter,
		ResetDamageValue,
		CounterEqualTwo,
		CounterEqualThree,
		CounterEqualFour,
		CounterEqualFive,
		CounterEqualSix,
		CounterEqualSeven,
		CounterEqualEight,
		CounterEqualNine,
		CounterPlusTwo,
		CounterPlusThree,
		CounterPlusFour,
		CounterPlusFive,
		CounterPlusSix,
		CounterPlusSeven,
		CounterPlusEight,
		CounterPlusNine,
		CounterMinusTwo,
		CounterMinusThree,
		CounterMinusFour,
		CounterMinusFive,
		CounterMinusSix,
		CounterMinusSeven,
		CounterMinusEight,
		CounterMinusNine,
	}

	int ID { get; }
	bool Exec(EnemyController ec);
}
