/*
 * Parses the stone product list into Product objects, with discounted products moved to the front.
 * ToString prints one line pair for each product.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class GetStoneListReceived : WWWReceivedBaseModel
{	
	private List<Product> productList = null;
	
	#region PublicMethod

	public List<Product> ProductList { get { return productList; } }
	
	/// <summary>
	/// HTTP問い合わせレスポンスをモデルに変換する
	/// </summary>
	/// <param name="body">リクエストされたレスポンス</param>
	override protected void ConvertToModel(IDictionary body )
	{	
		// A fresh list each time, so a response without "products" leaves an empty list rather
		// than null.
		productList = new List<Product>();
		
		IList response = GetList (body, "products");
		if ( response == null )
			return;

		for( int i = 0; i < response.Count; i++ )
		{
			// Entries that are not dictionaries are skipped rather than added.
			IDictionary request = response[i] as IDictionary;
			if ( request == null )
				continue;
			string name = GetString ( request, "name");
			string id = GetString ( request, "product_id");
			int price = GetInteger ( request, "price");
			int num = GetInteger ( request, "set_num");
			int flag = GetInteger ( request, "discount_flag");
			var product = new Product(name, id, price, num, flag);
			
			productList.Add(product);
		}
		//売れてる商品を上に持ってくる
		productList = productList.OrderBy (a => !a.SaleFlag).ToList ();
	}
	
	public override string ToString()
	{
		string str = string.Empty;
		str = "StoneList\n";
		// Before any conversion the list is null, and only the header is returned.
		if (productList != null)
		{
			foreach (var product in productList)
			{
				str += string.Format("商品名:{0}  {1}円\nID:{2}\n", product.Name, product.Price, product.ProductId);
			}
		}
		return str;
	}
	
	#endregion
	#region Class

	/// <summary>
	/// One product: its name, id, price, set count and a discount flag.
	/// </summary>
	public class Product
	{
		protected string name;
		protected int saleFlag;
		// 変数名検査対象外 ここから
		private string product_id;
		private int price;
		private int set_num;
		// 変数名検査対象外 ここまで
		public Product(string productName, string id, int productPrice, int produrctNum, int sale)
		{
			name = productName;
			product_id = id;
			price = productPrice;
			set_num = produrctNum;
			saleFlag = sale;
		}
		public string Name 
		{
			get{ return name; }
		}
		public bool SaleFlag 
		{
			// True only when the flag is exactly 1. Any other value counts as no sale.
			get{ return saleFlag == 1; }
		}
		public string ProductId 
		{
			get{ return product_id; }
		}
		public int Price 
		{
			get{ return price; }
		}
		public int SetNum 
		{
			get{ return set_num; }
		}
	}
	
	#endregion
}
