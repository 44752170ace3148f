/*
 * Tests the currency wallet with xUnit. A first start creates the save file with zero balances,
 * coins are added and reduced with change events, and a restart reloads the balance. Debug-mode
 * button clicks add and take 500 coins, and the XML read rules of the serializable dictionary are
 * checked. Balances and the change event are reached statically, and each wallet test destroys its
 * wallet object at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class WalletTests
{
	[Fact]
	public void FirstStartAddReduceRefuseAndRestart()
	{
		string save = Path.Combine(Application.persistentDataPath, "currencySetting.xml");
		// The test needs a fresh data folder; a save file left from an earlier run fails it here.
		Assert.False(File.Exists(save));
		CurrencySystem wallet = Scene.Wake<CurrencySystem>(w => {});
		Assert.True(File.Exists(save));
		foreach(CurrencyType type in System.Enum.GetValues(typeof(CurrencyType))) Assert.Equal(0f, CurrencySystem.CurrencyOwned(type));

		List<string> changes = new List<string>();
		CurrencySystem.OnCurrencyOwnedChanged += (type, amount) => changes.Add(type + " " + amount);
		CurrencySystem.AddCurrency(CurrencyType.Coin, 300f);
		Assert.True(CurrencySystem.ReduceCurrency(CurrencyType.Coin, 100f));
		// Only 200 remain after 300 minus 100, so taking 201 is refused and the balance stays 200.
		Assert.False(CurrencySystem.ReduceCurrency(CurrencyType.Coin, 201f));
		Assert.True(CurrencySystem.IsEnoughCurrency(CurrencyType.Coin, 200f));
		// The refused reduction adds no entry, so only the add (300) and the successful reduce
		// (200) are recorded.
		Assert.Equal(new string[] { "Coin 300", "Coin 200" }, changes);

		Object.DestroyImmediate(wallet.gameObject);
		// Waking a new wallet after destroying the old one must load the saved 200 coins.
		wallet = Scene.Wake<CurrencySystem>(w => {});
		Assert.Equal(200f, CurrencySystem.CurrencyOwned(CurrencyType.Coin));
		Object.DestroyImmediate(wallet.gameObject);
	}

	[Fact]
	public void DebugButtonsAddAndTake500Coin()
	{
		// The setup callback sets fields before the wallet is checked, giving this test its own
		// save file name.
		CurrencySystem wallet = Scene.Wake<CurrencySystem>(w => {
			w.useDebugMode = true;
			w.savePath = "debugWallet.xml";
		});
		GUI.clicked = "+B.Coin";
		wallet.gameObject.SendMessage("OnGUI");
		Assert.Equal(500f, CurrencySystem.CurrencyOwned(CurrencyType.Coin));
		GUI.clicked = "-B.Coin";
		wallet.gameObject.SendMessage("OnGUI");
		// The balance must start at 0 for the add and take of 500 to end at 500 and then 0.
		Assert.Equal(0f, CurrencySystem.CurrencyOwned(CurrencyType.Coin));
		Object.DestroyImmediate(wallet.gameObject);
	}

	[Fact]
	public void DictionaryReadRules()
	{
		Assert.Empty(Read("<dictionary/>"));
		// Newlines and tabs between items must be skipped without losing either entry.
		SerializableDictionary<CurrencyType, float> spaced = Read("<dictionary>\n\t<item><key><CurrencyType>PCoin</CurrencyType></key><value><float>2</float></value></item>\n\t<item><key><CurrencyType>Item</CurrencyType></key><value><float>3</float></value></item>\n</dictionary>");
		Assert.Equal(2f, spaced[CurrencyType.PCoin]);
		Assert.Equal(3f, spaced[CurrencyType.Item]);
		// A repeated key throws instead of overwriting the first value.
		Assert.Throws<System.ArgumentException>(() => Read("<dictionary><item><key><CurrencyType>Coin</CurrencyType></key><value><float>1</float></value></item><item><key><CurrencyType>Coin</CurrencyType></key><value><float>2</float></value></item></dictionary>"));
	}

	// A reader that keeps whitespace, as XmlSerializer hands ReadXml one that may.
	static SerializableDictionary<CurrencyType, float> Read(string xml)
	{
		XmlReader reader = XmlReader.Create(new StringReader(xml));
		// Moves the reader onto the root dictionary element before ReadXml runs.
		reader.MoveToContent();
		SerializableDictionary<CurrencyType, float> table = new SerializableDictionary<CurrencyType, float>();
		table.ReadXml(reader);
		return table;
	}
}
