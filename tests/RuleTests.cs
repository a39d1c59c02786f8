/*
 * Checks the rules that lie below the screens: the pack byte format, save slot round trips, rental
 * countdown on load, table merging and cloning, colour conversion and equality, and how instances
 * of a body prefab own their parts. Most checks call the game's static helpers directly instead of
 * using the command runner.
 */
using System;
using StructExtensions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

    /// <summary>
    /// RoundTrip stamps a fixed header of 2, 7, 1, checks that the serialized bytes start with the
    /// kind byte and that header, and checks that deserializing gives back the same type and
    /// header.
    /// </summary>
    static T RoundTrip<T>(T pack, byte kind) where T : BasePack {
        pack.packID = 2;
        pack.subID = 7;
        pack.senderOrder = 1;
        byte[] bytes = PackSerializer.Serialize(pack);
        Assert.Equal(new byte[] { kind, 2, 7, 1 }, bytes[..4]);
        BasePack back = PackSerializer.Deserialize(bytes);
        Assert.IsType<T>(back);
        Assert.Equal(new byte[] { 2, 7, 1 }, new byte[] { back.packID, back.subID, back.senderOrder });
        return (T)back;
    }

    [Fact]
    public void PacksKeepKindHeaderAndValues() {
        // A FunctionPack carries no data, so its serialized form is the 4 header bytes alone.
        Assert.Equal(4, PackSerializer.Serialize(RoundTrip(new FunctionPack(), 0)).Length);
        BytePack bytes = new BytePack();
        bytes.data.AddRange(new byte[] { 0, 255, 9 });
        Assert.Equal(new byte[] { 0, 255, 9 }, RoundTrip(bytes, 1).data);
        FloatPack floats = new FloatPack();
        floats.data.AddRange(new float[] { -1.5f, 3.25f });
        Assert.Equal(new float[] { -1.5f, 3.25f }, RoundTrip(floats, 2).data);
        StringPack text = new StringPack();
        text.data = "Drift ü";
        // A non-ASCII character must survive the string round trip.
        Assert.Equal("Drift ü", RoundTrip(text, 3).data);
    }

    [Fact]
    public void SavedSlotLoadsBackAndOlderSaveKeepsDefaults() {
        StPlayer.slot0.lvl = 7;
        StPlayer.slot0.exp = 55;
        StPlayer.slot0.ad = AdType.Banner;
        StPlayer.slot0.credits = new int[] { 3, 4 };
        StSaveLoad.Save(Slot.Data, true);
        StPlayer.slot0 = new Slot0();
        StSaveLoad.Load(Slot.Data, false);
        Assert.Equal(7, StPlayer.slot0.lvl);
        Assert.Equal(55, StPlayer.slot0.exp);
        Assert.Equal(AdType.Banner, StPlayer.slot0.ad);
        Assert.Equal(new int[] { 3, 4 }, StPlayer.slot0.credits);

        // An older save with only the first credit.
        StPlayer.slot0.credits = new int[] { 5 };
        StSaveLoad.Save(Slot.Data, true);
        StPlayer.slot0 = new Slot0();
        StSaveLoad.Load(Slot.Data, false);
        // The missing second credit keeps Slot0's default of 100.
        Assert.Equal(new int[] { 5, 100 }, StPlayer.slot0.credits);
    }

    [Fact]
    public void RentalMinutesCountDownOnLoad() {
        MnPlayer.ins.slot5.idTable.Get(0).SetValue(0, 1);
        StPlayer.slot1 = new Slot1();
        // Saving a time two hours back makes the load count down 120 minutes.
        StPlayer.slot1.uTime = StWorldTime.SerializeTime(DateTime.UtcNow.AddHours(-2));
        UShortTable.Row bodies = StPlayer.slot1.rTable.Get(0).Get(0);
        bodies.SetValue(1, 100);
        bodies.SetValue(2, 65000);
        StPlayer.slot1.rTable.Get(1).Get(0).SetValue(1, 10080);
        StSaveLoad.Save(Slot.Unlocks, true);
        StPlayer.slot1 = new Slot1();
        StSaveLoad.Load(Slot.Unlocks, false);

        UShortTable table = StPlayer.slot1.rTable;
        // Both timers count down: 100 − 120 is clamped to 0, and a blank value stays 0. The owned
        // value of 65000 is kept.
        Assert.Equal(new ushort[] { 0, 0, 65000 }, table.Get(0).Get(0).values);
        // 10080 − 120 leaves 9960.
        Assert.Equal(9960, table.Get(1).Get(0).GetValue(1));
        // The load sets the stored time back to now.
        Assert.InRange(StWorldTime.PassedTime(StPlayer.slot1.uTime).TotalSeconds, 0, 5);
        // The selected rented body ran out, so the free one is selected again.
        Assert.Equal(0, MnPlayer.ins.slot5.idTable.Get(0).GetValue(0));

        // Without keepOwned an owned value is capped like any timer.
        table.AddToAllValues(10, false);
        // 65000 + 10 gives 64999 here, so timers stop at 64999, and 65000 stays above anything a
        // timer reaches.
        Assert.Equal(new ushort[] { 10, 10, 64999 }, table.Get(0).Get(0).values);
    }

    [Fact]
    public void ByteTableMergesAndClonesDeep() {
        ByteTable target = new ByteTable();
        target.Get(0).values = new byte[] { 1, 2, 3 };
        target.Get(1).values = new byte[] { 9 };
        target.Get(3).values = new byte[] { 8 };
        ByteTable source = new ByteTable();
        source.Get(0).values = new byte[] { 7 };
        source.Get(2).values = new byte[] { 0, 5 };
        source.Get(4).values = new byte[] { 6 };
        // Source rows overwrite the target's values index by index, and target values beyond the
        // source's length remain, so row 0 becomes 7, 2, 3.
        target.Merge(source);
        // Row indexes 0 to 4 are present after the merge, so the table holds 5 rows.
        Assert.Equal(5, target.subTable.Length);
        Assert.Equal(new byte[] { 7, 2, 3 }, target.Get(0).values);
        Assert.Equal(new byte[] { 9 }, target.Get(1).values);
        Assert.Equal(new byte[] { 0, 5 }, target.Get(2).values);
        Assert.Equal(new byte[] { 8 }, target.Get(3).values);
        Assert.Equal(new byte[] { 6 }, target.Get(4).values);

        ByteTable clone = target.DeepClone();
        clone.Get(0).SetValue(0, 99);
        // Get(6) grows only the clone's table, and the target keeps its 5 rows.
        clone.Get(6).SetValue(0, 1);
        Assert.Equal(7, target.Get(0).GetValue(0));
        Assert.Equal(5, target.subTable.Length);
    }

    [Fact]
    public void HsvaConvertsBothWaysAndMetalColorsCompareByValue() {
        float[][] cases = {
            new float[] { 0, 1, 1, 1, 0, 0 }, new float[] { 120, 1, 1, 0, 1, 0 },
            new float[] { 240, 1, 1, 0, 0, 1 }, new float[] { 30, 1, 1, 1, 0.5f, 0 },
            new float[] { 0, 0, 0.5f, 0.5f, 0.5f, 0.5f }
        };
        foreach (float[] c in cases) {
            // Hue is in degrees: 0 is red, 120 green, 240 blue and 30 orange, while zero
            // saturation gives grey at the value. Alpha passes through unchanged.
            Color color = new ColorHSVA(c[0], c[1], c[2], 0.8f).ToColor();
            Assert.Equal(new float[] { c[3], c[4], c[5], 0.8f }, new float[] { color.r, color.g, color.b, color.a });
            ColorHSVA back = color.ToHSVA();
            // The conversion must give back the exact floats in both directions.
            Assert.Equal(new float[] { c[0], c[1], c[2], 0.8f }, new float[] { back.h, back.s, back.v, back.a });
        }

        MetalColor metal = MnPlayer.ins.slot6.colors[0];
        MetalColor copy = metal.Clone();
        // Equal values give equal MetalColors and equal hash codes. Changing the gloss or the
        // colour breaks equality.
        Assert.Equal(metal, copy);
        Assert.Equal(metal.GetHashCode(), copy.GetHashCode());
        copy.gloss += 0.5f;
        Assert.NotEqual(metal, copy);
        copy = metal.Clone();
        copy.color = Color.blue;
        Assert.NotEqual(metal, copy);
    }

    [Fact]
    public void InstantiatedBodyUsesItsOwnChildren() {
        GameObject prefab = MnAssets.ins.itemTable.Get(0).Get(0).items[0];
        GameObject a = (GameObject)UnityEngine.Object.Instantiate(prefab);
        GameObject b = (GameObject)UnityEngine.Object.Instantiate(prefab);
        BodyBuilder pa = prefab.GetComponent<BodyBuilder>(), ba = a.GetComponent<BodyBuilder>(), bb = b.GetComponent<BodyBuilder>();
        foreach (BodyBuilder body in new[] { ba, bb }) {
            // Each builder's transform must root at its own instance, not at the prefab or at the
            // other copy.
            Assert.Same(body.transform, body.wheelsBuilder.transform.root);
            Assert.Same(body.transform, body.partBuilders[3].transform.root);
            Assert.Same(body.transform, body.colorBuilders[1].transform.root);
        }
        // Instantiated instances share no builder arrays with each other or with the prefab.
        Assert.NotSame(ba.partBuilders, bb.partBuilders);
        Assert.NotSame(pa.colorBuilders, ba.colorBuilders);
        Assert.NotSame(ba.wheelsBuilder.wheelColorBuilder.materials, bb.wheelsBuilder.wheelColorBuilder.materials);

        ba.wheelsBuilder.SwapWheels(MnAssets.ins.itemTable.Get(0).Get(1).items[0]);
        Wheel[] wheels = ba.wheelsBuilder.wheels;
        Assert.Equal(4, wheels.Length);
        for (int i = 0; i < wheels.Length; i++) {
            Assert.Same(a.transform, wheels[i].transform.root);
            Assert.NotNull(wheels[i].wheelMaterial);
            Assert.Same(wheels[i].wheelMaterial, ba.wheelsBuilder.wheelColorBuilder.materials[i]);
            // Swapping wheels on one instance fills only that instance's materials. The other copy
            // and the prefab keep null entries.
            Assert.Null(bb.wheelsBuilder.wheelColorBuilder.materials[i]);
            Assert.Null(pa.wheelsBuilder.wheelColorBuilder.materials[i]);
        }
    }
}
