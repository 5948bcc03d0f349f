/*
 * Holds a monster's HP, Attack and Defence as plain int fields, with copying and an alive check.
 */
using System;

[Serializable]
public class MonsterStatusModel : ICloneable {
	public int HP;
	public int Attack;
	public int Defence;

	public MonsterStatusModel(){
	}
	public object Clone() {
		// With only int fields, the memberwise copy is fully independent of the original.
		return this.MemberwiseClone();
	}

	//HPが残っているか                                              
	public bool IsAlived(){
		// Only HP above zero counts as alive, so 0 or negative HP returns false.
		if( 0 < this.HP ){      
			return true;   
		}               

		return false; 
	}
}
