/// <summary>
/// One battle status on a monster (stun, shield, power up, ...). MonsterController.ApplyCondition
/// applies it and keeps it in a RuntimeStatusCondition until its end condition reverts it; it is
/// saved to and rebuilt from a MonsterStatusObject.
/// </summary>
public interface IMonsterStatus
{
	/// <summary>
	/// Kind of the status; statuses that are not multiple are matched by it.
	/// </summary>
	eStatusTag Tag { get; }

	eStatusCategory Category { get; }

	/// <summary>
	/// True when each application stacks as its own entry; false when a repeat refreshes the
	/// entry already there through Reset.
	/// </summary>
	bool IsMultiple();

	void Apply(MonsterController monster);

	void Revert(MonsterController monster);

	/// <summary>
	/// Takes the values of a repeated application of the same tag.
	/// </summary>
	void Reset(IMonsterStatus status);

	bool Update();

	bool IsGood();

	bool IsBad();

	MonsterStatusObject Serialize();

	void Deserialize(MonsterStatusObject param);
}
