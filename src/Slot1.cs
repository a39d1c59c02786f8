/*
 * Save slot 1 holds a stored timestamp, a color flag array and a ushort table whose values are
 * counted down in minutes. After each Merge, UpdateTimes measures the minutes since uTime. Once
 * more than 5 minutes have passed, it subtracts that amount from every table value, restarts the
 * timestamp and saves the slot.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Slot1 : ISerializable
{

    /// <summary>
    /// Timestamp stored as a long. It is read back with DateTime.FromBinary for logging and
    /// compared against the serialized StWorldTime.failTime.
    /// </summary>
    public long uTime;

    public bool[] colors;

    public UShortTable rTable = new UShortTable();

    public Slot1() { }

    public Slot1(SerializationInfo info, StreamingContext context)
    {

        GetValue.MyGetObject<bool[]>(info, ref colors, "colors");

        GetValue.MyGetLong(info, ref uTime, "uTime");

        GetValue.MyGetObject<UShortTable>(info, ref rTable, "rTable");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("colors", colors);

        info.AddValue("uTime", uTime);

        info.AddValue("rTable", rTable);
    }

    public void Merge(Slot1 source)
    {

        if (source != null)
        {


            uTime = source.uTime;

            rTable.Merge(source.rTable);


            ArrayExtensions.MergeArray(ref colors, source.colors);
        }

        UpdateTimes();
    }

    ushort GetPassedTime()
    {
        MnDebug.ins.Log("uTime: " + DateTime.FromBinary(uTime));

        // Minutes are clamped to 65535 so the ushort cast cannot overflow, then floored. For
        // example, 7.9 minutes becomes 7.
        double passedMinutes = (StWorldTime.PassedTime(uTime)).TotalMinutes;

        if (passedMinutes > ushort.MaxValue)
            passedMinutes = ushort.MaxValue;

        passedMinutes = Math.Floor(passedMinutes);

        return (ushort)passedMinutes;
    }

    void UpdateTimes()
    {
        MnDebug.ins.Log("UpdateTimes");

        // A failed clock read leaves the table unchanged. uTime is only reset to now, without
        // saving.
        if (StWorldTime.GetNow() != StWorldTime.failTime)
        {

            if (uTime != StWorldTime.SerializeTime(StWorldTime.failTime))
            {

                ushort uPassedMinutes = GetPassedTime();

                MnDebug.ins.Log("uPassedMinutes: " + uPassedMinutes);

                // Five minutes or less leaves uTime alone, so elapsed time keeps accumulating
                // until it crosses the threshold.
                if (uPassedMinutes > 5)
                {
                    uTime = StWorldTime.GetNowLong();

                    // For example, after 12 minutes every table value is reduced by 12. The
                    // selected items' remaining times are then checked and the slot is saved.
                    rTable.AddToAllValues(-uPassedMinutes, true);

                    StPlayerAsset.CheckRentTimesOfSelecteds();

                    StSaveLoad.Save(1, true);
                }
            }
            else
            {
                // A stored fail timestamp has no usable start point, so counting restarts from now
                // and the slot is saved.
                MnDebug.ins.Log("uTime==failTime");

                //Save Anyway
                uTime = StWorldTime.GetNowLong();
                StSaveLoad.Save(1, true);
            }

        }
        else
        {
            MnDebug.ins.Log("now==failtime");
            uTime = StWorldTime.GetNowLong();
        }
    }

}
