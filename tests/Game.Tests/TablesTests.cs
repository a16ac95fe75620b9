/*
 * Checks that each table reached through dataManage.Instance by name is the very object its own
 * class hands out, and that an unknown name gives null. Rows are then read by index and column
 * name as text, ints and floats. Decimal reads are repeated under a culture that writes a decimal
 * comma. The name list's row count and the row where its surnames stop are pinned too.
 */
using System.Globalization;
using Xunit;

/// <summary>Every table is reached by name and read by row and column.</summary>
public class TablesTests {
	[Fact]
	public void EachTableNameGivesItsTableAndReadsByRowAndColumn() {
		Assert.Same(plane.Instance(), dataManage.Instance("plane"));
		Assert.Same(plane2.Instance(), dataManage.Instance("plane2"));
		Assert.Same(machineGun.Instance(), dataManage.Instance("machineGun"));
		Assert.Same(items.Instance(), dataManage.Instance("items"));
		Assert.Same(update.Instance(), dataManage.Instance("update"));
		Assert.Same(nameList.Instance(), dataManage.Instance("nameList"));
		// An unknown name gives null, not an exception.
		Assert.Null(dataManage.Instance("weather"));

		csvDataParent planes = dataManage.Instance("plane");
		Assert.Equal("12001", planes.get(0, "planeId"));
		Assert.Equal(1488, planes.getInt(0, "planeHp"));
		Assert.Equal(0.1f, planes.getFloat(0, "speedUpgrade"));
		// get returns the cell's text as stored, even where it looks numeric.
		Assert.Equal("-1", planes.get(0, "colour"));
		Assert.Equal("10002", dataManage.Instance("machineGun").get(1, "machineGunId"));
		Assert.Equal("11001", dataManage.Instance("items").get(0, "itemId"));
		Assert.Equal(2, dataManage.Instance("update").getInt(1, "updateLv"));
	}

	[Fact]
	public void DecimalsReadTheSameWhereTheDeviceWritesADecimalComma() {
		CultureInfo device = CultureInfo.CurrentCulture;
		// de-DE writes 12,5 for 12.5, so these reads pass only if parsing does not follow the
		// current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Assert.Equal(13.05f, machineGun.Instance().getFloat(0, "firingRate"));
			Assert.Equal(0.1f, plane.Instance().getFloat(0, "speedUpgrade"));
			Assert.Equal(1.3f, items.Instance().getFloat(6, "itemDamager"));
		} finally {
			// Restored in finally so a failed assert does not leave the thread's culture changed.
			CultureInfo.CurrentCulture = device;
		}
	}

	[Fact]
	public void NameListHasSurnamesInItsFirst258RowsAndNamesInAll1899() {
		csvDataParent names = dataManage.Instance("nameList");
		Assert.Equal(1899, names.num());
		Assert.NotEqual(string.Empty, names.get(257, "surname"));
		// Rows 0 to 257 hold the 258 surnames, so row 258 is the first with an empty one.
		Assert.Equal(string.Empty, names.get(258, "surname"));
		Assert.NotEqual(string.Empty, names.get(1898, "name"));
	}
}
