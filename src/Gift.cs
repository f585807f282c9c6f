/*
 * Describes one gift of cash, mito, random, stamina, an item or a vehicle, built either from a
 * random box definition or from a JSON parameter string. Link then looks up the matching content
 * flyweight by id for the item, character and vehicle types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class Gift
	{
		public Define.Contents content;
		public string	id;
		public int		value;
		public IContent	iContent;

		public void Link()
		{
			// Clearing first leaves cash, mito and random gifts with no content; stamina and None
			// gifts reach the assert branch.
			iContent = null;
			switch(content)
			{
			case Define.Contents.Cash:
			case Define.Contents.Mito:
			case Define.Contents.Random:
				break;
			case Define.Contents.Item:
				iContent = Content.Flyweight.Item.POOL.Get(id);
				break;
			case Define.Contents.Character:
				iContent = Content.Flyweight.Character.POOL.Get(id);
				break;
			case Define.Contents.Vehicle:
				iContent = Content.Flyweight.Vehicle.POOL.Get(id);
				break;
			default:
				Evaluation.ASSERT("[DC] not yet implemented.");
				break;
			}
		}

		public static Gift Create(Content.Flyweight.RandomBox randomBoxFly)
		{
			if (randomBoxFly == null)
			{
				return null;
			}

			// Only the first entry of the box is used, and its count becomes the gift value.
			var items = randomBoxFly.Items;
			if (items.Count == 0)
			{
				return null;
			}

			var di = items[0];
			if (di.count == 0)
			{
				return null;
			}

			// Type is compared exactly against three literal names; any other type asserts and
			// returns null.
			if (randomBoxFly.Type == "cash")
			{
				return new Gift { content = Define.Contents.Cash, value = di.count };
			}
			else if (randomBoxFly.Type == "mito")
			{
				return new Gift { content = Define.Contents.Mito, value = di.count };
			}
			else if (randomBoxFly.Type == "random")
			{
				return new Gift { content = Define.Contents.Random, value = di.count };
			}

			Evaluation.ASSERT("[DC] not yet implemented.");

			return null;
		}
	
		public static Gift Create(string json)
		{
			Gift gift = new Gift();
			gift.content = Define.Contents.None;
			try 
			{
						
				Dictionary<string, object> dic = JsonWrapper.Deserialize<Dictionary<string, object>>(json);
				object value;
				// The first key found, in the order mito, cash, stamina, stack, level, decides the
				// gift; stack and level also need an id key.
				if (dic.TryGetValue("mito", out value))
				{
					gift.content = Define.Contents.Mito;
					gift.value = int.Parse(Convert.ToString(value));
				}
				else if (dic.TryGetValue("cash", out value))
				{
					gift.content = Define.Contents.Cash;
					gift.value = int.Parse(Convert.ToString(value));
				}
				else if (dic.TryGetValue("stamina", out value))
				{
					gift.content = Define.Contents.Stamina;
					gift.value = int.Parse(Convert.ToString(value));
				}
				else if (dic.TryGetValue("stack", out value))
				{
					object itemID = dic["id"];
					gift.content = Define.Contents.Item;
					gift.id = Convert.ToString(itemID);
					gift.value = int.Parse(Convert.ToString(value));
				}
				else if (dic.TryGetValue("level", out value))
				{
					object itemID = dic["id"];
					gift.content = Define.Contents.Vehicle;
					gift.id = Convert.ToString(itemID);				
					gift.value = int.Parse(Convert.ToString(value));					
				}
				else
				{
					throw new System.Exception("Unknown item param.");
				}
			} 
			catch (Exception e)
			{
				// The gift is still returned after a failure: content stays None unless it was set
				// before the failure, so {"mito":"x"} gives a Mito gift of value 0.
				Evaluation.ASSERT(false, "[DC] failed to parse item param : " + json + " - " + e.ToString());
			}
			return gift;
		}
	}
}
