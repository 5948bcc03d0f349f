/*
 * Holds a list of display entries, each with a monster ID, exp and price. ConvertToModel reads
 * nothing from the server body, so entries only arrive through AddList or the fixed sample data in
 * CreateDummyData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ExchangeListReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// 保存するファイル名
    /// </summary>
	private const string FileName = "Exchange.xml";

    private List<DisplayModel> displayList = new List<DisplayModel>();
    public List<DisplayModel> DisplayList { get { return this.displayList; } }

    public void Save()
    {
	}

    /// <summary>
    /// Always yields a new empty instance; no file is read.
    /// </summary>
    public static void Load(out ExchangeListReceived list)
    {
        list = new ExchangeListReceived();
	}

    /// <summary>
    /// Replaces displayList with three fixed entries instead of appending to it.
    /// </summary>
    void CreateDummyData()
    {
        displayList = new List<DisplayModel>();
		var one = new DisplayModel();
		one.Exp = 50;
		one.MonsterID = 100100;
		one.Price = 100;
		this.displayList.Add(one);
		one = new DisplayModel();
		one.Exp = 1000;
		one.MonsterID = 100200;
		one.Price = 1000;
		this.displayList.Add(one);
		one = new DisplayModel();
		one.Exp = 20000;
		one.Price = 50000;
		one.MonsterID = 100312;
		this.displayList.Add(one);
	}
    public void AddList(int monsterID)
    {
        // The monster master lookup must succeed, since its PlayeredModel.Price is read directly;
        // Exp stays 0 for entries added here.
        var monster = PlayerManager.GetMonsterMaster(monsterID);
        var one = new DisplayModel();
        one.MonsterID = monsterID;
        one.Price = monster.PlayeredModel.Price;
        this.displayList.Add(one);
    }

    protected override void ConvertToModel(IDictionary body)
    {
    }

    public class DisplayModel
    {
        private int monsterID;
        private int exp;
        private int price;

        public DisplayModel() { }
        public int MonsterID { get { return this.monsterID; } set { this.monsterID = value; } }
        public int Exp { get { return this.exp; } set { this.exp = value; } }
        public int Price { get { return this.price; } set { this.price = value; } }
    }
}
