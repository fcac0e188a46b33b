/*
 * Serialises the game's data records into a ProudNet Message and rebuilds them from one, using
 * static Write and Read overloads that C# picks by argument type. Each Write puts fields on the
 * wire in a fixed order, and its matching Read takes them off in that same order, because the
 * stream carries no field names or tags. Variable-length FastArray lists get a count prefix
 * written by WriteScalar. Fixed-size arrays inside records get no count and use hard-coded loop
 * lengths. Composite records call the overloads of their parts, so one top-level call can walk
 * several nested types.
 */
using UnityEngine;
using Nettention.Proud;

namespace MysticTower
{
    /// <summary>
    /// Derives from ProudNet's Marshaler. Every overload here takes the Message first and the value
    /// second. Inside the class, an unqualified Write(msg, x) or Read(msg, out x) is resolved at
    /// compile time by the static type of x.
    /// </summary>
    public class Marshaler : Nettention.Proud.Marshaler
    {
        #region Marshaler 확장

        /// <summary>
        /// Writes the three float components as x, then y, then z. The Read below must take them in
        /// that same order, or the axes come back swapped.
        /// </summary>
        public static void Write(Message msg, Vector3 b)
        {
            msg.Write(b.x);
            msg.Write(b.y);
            msg.Write(b.z);
        }

        public static void Read(Message msg, out Vector3 b)
        {
            // Vector3 is a value type, so assigning a fresh one first makes the out parameter
            // definitely assigned. After that, its fields can be filled through out arguments.
            b = new Vector3();
            msg.Read(out b.x);
            msg.Read(out b.y);
            msg.Read(out b.z);
        }

        /// <summary>
        /// Every FastArray overload in this class uses this length-prefixed layout: the count goes
        /// out through WriteScalar, then each element in index order. For example, {7, 9} becomes
        /// the scalar 2 followed by 7 and 9. An empty list writes only the scalar 0.
        /// </summary>
        public static void Write(Message msg, FastArray<int> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                msg.Write(b[i]);
            }
        }

        /// <summary>
        /// Always assigns a new list, so a count of 0 yields an empty FastArray rather than leaving
        /// b unset. The count must be read with ReadScalar to match the sender's WriteScalar.
        /// Reading it with plain Read would misread the prefix and every element after it.
        /// </summary>
        public static void Read(Message msg, out FastArray<int> b)
        {
            b = new FastArray<int>();
            int iCount = 0;
            // ReadScalar takes its target by ref, and C# only allows that on a definitely assigned
            // variable, which is why iCount starts at 0.
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                int iTemp = 0;
                msg.Read(out iTemp);
                b.Add(iTemp);
            }
        }


        /// <summary>
        /// Same count-then-elements layout as the int list, with each byte written in index order.
        /// </summary>
        public static void Write(Message msg, FastArray<byte> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                msg.Write(b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<byte> b)
        {
            b = new FastArray<byte>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                // btTemp must be initialised because this Read takes it by ref rather than out.
                byte btTemp = 0;
                msg.Read(ref btTemp);
                b.Add(btTemp);
            }
        }

        /// <summary>
        /// Strings use the same layout: the count first, then each string in order. How each string
        /// is encoded is left to Message.Write.
        /// </summary>
        public static void Write(Message msg, FastArray<string> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                msg.Write(b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<string> b)
        {
            b = new FastArray<string>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                // The out read below overwrites string.Empty. An out argument does not need a
                // starting value.
                string strTemp = string.Empty;
                msg.Read(out strTemp);
                b.Add(strTemp);
            }
        }

        /// <summary>
        /// Count-prefixed list of short values, read back below one element at a time into a fresh
        /// list.
        /// </summary>
        public static void Write(Message msg, FastArray<short> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                msg.Write(b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<short> b)
        {
            b = new FastArray<short>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                // Passed by ref, so the 0 initialiser is required.
                short shTemp = 0;
                msg.Read(ref shTemp);
                b.Add(shTemp);
            }
        }


        #endregion Marshaler 확장

        #region Marshaler 확장

        /// <summary>
        /// From here on, the list overloads hand each element to this class's own record overload
        /// instead of msg.Write. A list of records is therefore the scalar count followed by each
        /// record's fields laid back to back, with no separators.
        /// </summary>
        public static void Write(Message msg, FastArray<SCHARSKILL> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SCHARSKILL> b)
        {
            b = new FastArray<SCHARSKILL>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                // schTemp is left unassigned because the element Read takes it as out and assigns
                // it.
                SCHARSKILL schTemp;
                Read(msg, out schTemp);
                b.Add(schTemp);
            }
        }

        /// <summary>
        /// A list of two items is the scalar 2 followed by twenty field values, ten per SITEM, in
        /// the order the SITEM Write lists them.
        /// </summary>
        public static void Write(Message msg, FastArray<SITEM> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SITEM> b)
        {
            b = new FastArray<SITEM>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SITEM sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Each element is ten fields long on the wire, matching the SMERCENARY overload further
        /// down.
        /// </summary>
        public static void Write(Message msg, FastArray<SMERCENARY> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SMERCENARY> b)
        {
            b = new FastArray<SMERCENARY>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SMERCENARY sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Nests three levels deep. Each deck writes its index and formation, then four SUSEMERC
        /// entries of three fields each. So one deck contributes 2 + 4 × 3 = 14 values after the
        /// list count.
        /// </summary>
        public static void Write(Message msg, FastArray<SMERCDECK> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SMERCDECK> b)
        {
            b = new FastArray<SMERCDECK>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SMERCDECK sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Each buff is just its index and value, so a list of n buffs is the count followed by 2n
        /// values.
        /// </summary>
        public static void Write(Message msg, FastArray<SBUFFINFO> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SBUFFINFO> b)
        {
            b = new FastArray<SBUFFINFO>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SBUFFINFO sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Each SFRIEND holds fixed-size inner arrays without their own counts, so this list prefix
        /// is the only length on the wire. Both sides rely on the loop bounds inside the SFRIEND
        /// overload.
        /// </summary>
        public static void Write(Message msg, FastArray<SFRIEND> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SFRIEND> b)
        {
            b = new FastArray<SFRIEND>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SFRIEND sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Count-prefixed list of the shorter friend record, seven fields per element.
        /// </summary>
        public static void Write(Message msg, FastArray<SFRIEND_S> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SFRIEND_S> b)
        {
            b = new FastArray<SFRIEND_S>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SFRIEND_S sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Count-prefixed list of SPOST records, nine fields each.
        /// </summary>
        public static void Write(Message msg, FastArray<SPOST> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SPOST> b)
        {
            b = new FastArray<SPOST>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SPOST sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Each area entry ends in three sHelpUser values, so a list of n entries is the count
        /// followed by 6n values.
        /// </summary>
        public static void Write(Message msg, FastArray<SAREAOPEN> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SAREAOPEN> b)
        {
            b = new FastArray<SAREAOPEN>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SAREAOPEN sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Two fields per element: user index, then duel point.
        /// </summary>
        public static void Write(Message msg, FastArray<SFRIENDDUEL> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SFRIENDDUEL> b)
        {
            b = new FastArray<SFRIENDDUEL>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SFRIENDDUEL sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Eight fields per element, with the name third.
        /// </summary>
        public static void Write(Message msg, FastArray<SDUELRANKINFO> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SDUELRANKINFO> b)
        {
            b = new FastArray<SDUELRANKINFO>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SDUELRANKINFO sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Five fields per element, ending in the two flags.
        /// </summary>
        public static void Write(Message msg, FastArray<SMISSIONINFO> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SMISSIONINFO> b)
        {
            b = new FastArray<SMISSIONINFO>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SMISSIONINFO sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Two fields per element, through the same STEAMSKILL overload that SDUELRIVAL uses for
        /// its ten team skills.
        /// </summary>
        public static void Write(Message msg, FastArray<STEAMSKILL> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<STEAMSKILL> b)
        {
            b = new FastArray<STEAMSKILL>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                STEAMSKILL sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Writes the name first, then appearance, class, progress and last-deck values. The Read
        /// below mirrors this sequence field for field, so a new field must be added at the same
        /// position in both.
        /// </summary>
        public static void Write(Message msg, SCHARINFO b)
        {
            msg.Write(b.sName);
            msg.Write(b.iGender);
            msg.Write(b.iHairType);
            msg.Write(b.iHairColor);
            msg.Write(b.iFaceType);
            msg.Write(b.iClass);
            msg.Write(b.iLevel);
            msg.Write(b.iExp);
            msg.Write(b.iTactics);
            msg.Write(b.iLastDeck);
        }

        public static void Read(Message msg, out SCHARINFO b)
        {
            // Creating the record first gives the ref arguments below an existing target. A ref
            // argument needs a definitely assigned variable, while the out ones assign regardless.
            b = new SCHARINFO();
            msg.Read(out b.sName);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iHairType);
            msg.Read(ref b.iHairColor);
            msg.Read(ref b.iFaceType);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iLevel);
            msg.Read(out b.iExp);
            msg.Read(ref b.iTactics);
            msg.Read(ref b.iLastDeck);
        }

        /// <summary>
        /// Five stage counters in a fixed order. Nothing on the wire labels them, so swapping two
        /// lines on one side only would mix up the values.
        /// </summary>
        public static void Write(Message msg, SSTAGEINFO b)
        {
            msg.Write(b.iClearStage);
            msg.Write(b.iLastStage);
            msg.Write(b.iHardClearStage);
            msg.Write(b.iHardLastStage);
            msg.Write(b.iTowerClearStage);
        }

        public static void Read(Message msg, out SSTAGEINFO b)
        {
            b = new SSTAGEINFO();
            msg.Read(ref b.iClearStage);
            msg.Read(ref b.iLastStage);
            msg.Read(ref b.iHardClearStage);
            msg.Read(ref b.iHardLastStage);
            msg.Read(ref b.iTowerClearStage);
        }

        /// <summary>
        /// Three fields: skill index, skill level and use position. This is also the element layout
        /// for the SCHARSKILL list above.
        /// </summary>
        public static void Write(Message msg, SCHARSKILL b)
        {
            msg.Write(b.iSkillIndex);
            msg.Write(b.iSkillLevel);
            msg.Write(b.iUsePosx);
        }

        public static void Read(Message msg, out SCHARSKILL b)
        {
            b = new SCHARSKILL();
            msg.Read(ref b.iSkillIndex);
            msg.Read(ref b.iSkillLevel);
            msg.Read(ref b.iUsePosx);
        }

        /// <summary>
        /// Ten fields: item index, two position values, amount, upgrade count, two option
        /// index/value pairs and a bonus rate. They are read back in the same order.
        /// </summary>
        public static void Write(Message msg, SITEM b)
        {
            msg.Write(b.iItemIndex);
            msg.Write(b.iPosx);
            msg.Write(b.iEquipPosx);
            msg.Write(b.iAmount);
            msg.Write(b.iUpCount);
            msg.Write(b.iOpIdx1);
            msg.Write(b.iOpValue1);
            msg.Write(b.iOpIdx2);
            msg.Write(b.iOpValue2);
            msg.Write(b.iBonusRate);
        }

        public static void Read(Message msg, out SITEM b)
        {
            b = new SITEM();
            msg.Read(out b.iItemIndex);
            msg.Read(ref b.iPosx);
            msg.Read(ref b.iEquipPosx);
            msg.Read(ref b.iAmount);
            msg.Read(ref b.iUpCount);
            msg.Read(ref b.iOpIdx1);
            msg.Read(ref b.iOpValue1);
            msg.Read(ref b.iOpIdx2);
            msg.Read(ref b.iOpValue2);
            msg.Read(ref b.iBonusRate);
        }

        /// <summary>
        /// Ten fields in this order, which the Read below mirrors one for one.
        /// </summary>
        public static void Write(Message msg, SMERCENARY b)
        {
            msg.Write(b.iMercIndex);
            msg.Write(b.iPosx);
            msg.Write(b.iDeckBit);
            msg.Write(b.iMaxLevel);
            msg.Write(b.iLevel);
            msg.Write(b.iExp);
            msg.Write(b.iUpCount);
            msg.Write(b.iDexterity);
            msg.Write(b.iTactics);
            msg.Write(b.iBonusRate);
        }

        public static void Read(Message msg, out SMERCENARY b)
        {
            b = new SMERCENARY();
            msg.Read(out b.iMercIndex);
            msg.Read(ref b.iPosx);
            msg.Read(ref b.iDeckBit);
            msg.Read(ref b.iMaxLevel);
            msg.Read(ref b.iLevel);
            msg.Read(out b.iExp);
            msg.Read(ref b.iUpCount);
            msg.Read(out b.iDexterity);
            msg.Read(ref b.iTactics);
            msg.Read(ref b.iBonusRate);
        }

        /// <summary>
        /// Writes the index and formation, then exactly four sUseMerc entries through the SUSEMERC
        /// overload, with no count. Both ends therefore assume a deck always has four slots.
        /// </summary>
        public static void Write(Message msg, SMERCDECK b)
        {
            msg.Write(b.iDeckIndex);
            msg.Write(b.iFormation);
            for (int i = 0; i < 4; ++i)
            {
                Write(msg, b.sUseMerc[i]);
            }
        }

        public static void Read(Message msg, out SMERCDECK b)
        {
            // The loop below reads into b.sUseMerc[i] directly, so the newly constructed SMERCDECK
            // must already hold that array with at least four slots, or indexing throws.
            b = new SMERCDECK();
            msg.Read(ref b.iDeckIndex);
            msg.Read(ref b.iFormation);
            for (int i = 0; i < 4; ++i)
            {
                Read(msg, out b.sUseMerc[i]);
            }
        }

        /// <summary>
        /// Three fields per slot, reached from SMERCDECK's four-slot loop.
        /// </summary>
        public static void Write(Message msg, SUSEMERC b)
        {
            msg.Write(b.iMercIndex);
            msg.Write(b.iPosx);
            msg.Write(b.iUsePosx);
        }

        public static void Read(Message msg, out SUSEMERC b)
        {
            b = new SUSEMERC();
            msg.Read(out b.iMercIndex);
            msg.Read(ref b.iPosx);
            msg.Read(ref b.iUsePosx);
        }

        /// <summary>
        /// Four currency counters, then the nested sPotion value through this class's overload for
        /// its type. The potion fields therefore follow iPayments directly in the stream.
        /// </summary>
        public static void Write(Message msg, SCASHINFO b)
        {
            msg.Write(b.iGold);
            msg.Write(b.iCash);
            msg.Write(b.iHeart);
            msg.Write(b.iPayments);
            Write(msg, b.sPotion);
        }

        public static void Read(Message msg, out SCASHINFO b)
        {
            b = new SCASHINFO();
            msg.Read(out b.iGold);
            msg.Read(out b.iCash);
            msg.Read(ref b.iHeart);
            msg.Read(out b.iPayments);
            Read(msg, out b.sPotion);
        }

        /// <summary>
        /// Three current potion counts, then the three next-* values, each group in game, duel,
        /// tower order.
        /// </summary>
        public static void Write(Message msg, SPOTIONINFO b)
        {
            msg.Write(b.iGamePotion);
            msg.Write(b.iDuelPotion);
            msg.Write(b.iTowerPotion);
            msg.Write(b.iNextGamePotion);
            msg.Write(b.iNextDuelPotion);
            msg.Write(b.iNextTowerPotion);
        }

        public static void Read(Message msg, out SPOTIONINFO b)
        {
            b = new SPOTIONINFO();
            msg.Read(ref b.iGamePotion);
            msg.Read(ref b.iDuelPotion);
            msg.Read(ref b.iTowerPotion);
            msg.Read(out b.iNextGamePotion);
            msg.Read(out b.iNextDuelPotion);
            msg.Read(out b.iNextTowerPotion);
        }

        /// <summary>
        /// Type and count, then the two flags bCheck and bPremium.
        /// </summary>
        public static void Write(Message msg, SATTENDANCE b)
        {
            msg.Write(b.iType);
            msg.Write(b.iCount);
            msg.Write(b.bCheck);
            msg.Write(b.bPremium);
        }

        public static void Read(Message msg, out SATTENDANCE b)
        {
            b = new SATTENDANCE();
            msg.Read(ref b.iType);
            msg.Read(ref b.iCount);
            msg.Read(ref b.bCheck);
            msg.Read(ref b.bPremium);
        }

        /// <summary>
        /// Two fields, index then value.
        /// </summary>
        public static void Write(Message msg, SBUFFINFO b)
        {
            msg.Write(b.iIndex);
            msg.Write(b.iValue);
        }

        public static void Read(Message msg, out SBUFFINFO b)
        {
            b = new SBUFFINFO();
            msg.Read(ref b.iIndex);
            msg.Read(ref b.iValue);
        }

        /// <summary>
        /// Writes identity, appearance and level, then six sEquip and four sSkill entries with no
        /// count, then three clear-stage values and four time fields. These inner elements go
        /// straight through msg.Write rather than this class's overloads, so they must be types
        /// Message can write itself.
        /// </summary>
        public static void Write(Message msg, SFRIEND b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.iDBIndex);
            msg.Write(b.sUserID);
            msg.Write(b.iFriendType);
            msg.Write(b.iClass);
            msg.Write(b.iGender);
            msg.Write(b.iHairType);
            msg.Write(b.iHairColor);
            msg.Write(b.iFaceType);
            msg.Write(b.iLevel);
            msg.Write(b.sName);
            for (int i = 0; i < 6; ++i)
            {
                msg.Write(b.sEquip[i]);
            }
            for (int i = 0; i < 4; ++i)
            {
                msg.Write(b.sSkill[i]);
            }
            msg.Write(b.iClearStage);
            msg.Write(b.iHardClearStage);
            msg.Write(b.iTowerClearStage);
            msg.Write(b.sHelpTime);
            msg.Write(b.sHeartTime);
            msg.Write(b.sKeyTime);
            msg.Write(b.sLogoutTime);
        }

        public static void Read(Message msg, out SFRIEND b)
        {
            // Reads back in exactly the same order, with the same fixed 6 and 4 loop bounds. The
            // arrays on the new SFRIEND must already exist with enough slots for the indexed
            // reads.
            b = new SFRIEND();
            msg.Read(out b.iUserIndex);
            msg.Read(ref b.iDBIndex);
            msg.Read(out b.sUserID);
            msg.Read(ref b.iFriendType);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iHairType);
            msg.Read(ref b.iHairColor);
            msg.Read(ref b.iFaceType);
            msg.Read(ref b.iLevel);
            msg.Read(out b.sName);
            for (int i = 0; i < 6; ++i)
            {
                msg.Read(out b.sEquip[i]);
            }
            for (int i = 0; i < 4; ++i)
            {
                msg.Read(ref b.sSkill[i]);
            }
            msg.Read(ref b.iClearStage);
            msg.Read(ref b.iHardClearStage);
            msg.Read(ref b.iTowerClearStage);
            msg.Read(out b.sHelpTime);
            msg.Read(out b.sHeartTime);
            msg.Read(out b.sKeyTime);
            msg.Read(out b.sLogoutTime);
        }

        /// <summary>
        /// Seven fields. It shares several field names with SFRIEND but has no appearance or
        /// equipment data and ends with sLogonTime.
        /// </summary>
        public static void Write(Message msg, SFRIEND_S b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.iDBIndex);
            msg.Write(b.iClass);
            msg.Write(b.iGender);
            msg.Write(b.iLevel);
            msg.Write(b.sName);
            msg.Write(b.sLogonTime);
        }

        public static void Read(Message msg, out SFRIEND_S b)
        {
            b = new SFRIEND_S();
            msg.Read(out b.iUserIndex);
            msg.Read(ref b.iDBIndex);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iLevel);
            msg.Read(out b.sName);
            msg.Read(out b.sLogonTime);
        }

        /// <summary>
        /// Nine fields: numeric post data first, then sender ID, character name and delete time.
        /// </summary>
        public static void Write(Message msg, SPOST b)
        {
            msg.Write(b.iPostIndex);
            msg.Write(b.iRewardType);
            msg.Write(b.iPostType);
            msg.Write(b.iPostValue);
            msg.Write(b.iAmount);
            msg.Write(b.iSendUserIndex);
            msg.Write(b.sSendUserID);
            msg.Write(b.sCharName);
            msg.Write(b.sDeleteTime);
        }

        public static void Read(Message msg, out SPOST b)
        {
            b = new SPOST();
            msg.Read(out b.iPostIndex);
            msg.Read(ref b.iRewardType);
            msg.Read(ref b.iPostType);
            msg.Read(out b.iPostValue);
            msg.Read(out b.iAmount);
            msg.Read(out b.iSendUserIndex);
            msg.Read(out b.sSendUserID);
            msg.Read(out b.sCharName);
            msg.Read(out b.sDeleteTime);
        }

        /// <summary>
        /// Win, lose, point, rank and total, then iCloseMinute last.
        /// </summary>
        public static void Write(Message msg, SCHARDUEL b)
        {
            msg.Write(b.iWin);
            msg.Write(b.iLose);
            msg.Write(b.iPoint);
            msg.Write(b.iRank);
            msg.Write(b.iTotal);
            msg.Write(b.iCloseMinute);
        }

        public static void Read(Message msg, out SCHARDUEL b)
        {
            b = new SCHARDUEL();
            msg.Read(out b.iWin);
            msg.Read(out b.iLose);
            msg.Read(out b.iPoint);
            msg.Read(out b.iRank);
            msg.Read(out b.iTotal);
            msg.Read(ref b.iCloseMinute);
        }

        /// <summary>
        /// Two fields: user index, then duel point.
        /// </summary>
        public static void Write(Message msg, SFRIENDDUEL b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.iDuelPoint);
        }

        public static void Read(Message msg, out SFRIENDDUEL b)
        {
            b = new SFRIENDDUEL();
            msg.Read(out b.iUserIndex);
            msg.Read(out b.iDuelPoint);
        }

        /// <summary>
        /// Eight fields with szName third. The Read mirrors the order exactly.
        /// </summary>
        public static void Write(Message msg, SDUELRANKINFO b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.iDBIndex);
            msg.Write(b.szName);
            msg.Write(b.iClass);
            msg.Write(b.iGender);
            msg.Write(b.iLevel);
            msg.Write(b.iDuelRank);
            msg.Write(b.iDuelPoint);
        }

        public static void Read(Message msg, out SDUELRANKINFO b)
        {
            b = new SDUELRANKINFO();
            msg.Read(out b.iUserIndex);
            msg.Read(ref b.iDBIndex);
            msg.Read(out b.szName);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iLevel);
            msg.Read(out b.iDuelRank);
            msg.Read(out b.iDuelPoint);
        }

        /// <summary>
        /// Uses two separate loops, so all eight pMercGain values go out before any pComplete
        /// value: 16 values in total, with no count. The read side uses the same two loops, so
        /// interleaving them on one side only would scramble both arrays.
        /// </summary>
        public static void Write(Message msg, SBOOKINFO b)
        {
            for (int i = 0; i < 8; ++i)
            {
                msg.Write(b.pMercGain[i]);
            }
            for (int i = 0; i < 8; ++i)
            {
                msg.Write(b.pComplete[i]);
            }
        }

        public static void Read(Message msg, out SBOOKINFO b)
        {
            b = new SBOOKINFO();
            for (int i = 0; i < 8; ++i)
            {
                msg.Read(out b.pMercGain[i]);
            }
            for (int i = 0; i < 8; ++i)
            {
                msg.Read(out b.pComplete[i]);
            }
        }

        /// <summary>
        /// Area, open type and the bUpdate flag, then exactly three sHelpUser entries with no
        /// count.
        /// </summary>
        public static void Write(Message msg, SAREAOPEN b)
        {
            msg.Write(b.iArea);
            msg.Write(b.iOpenType);
            msg.Write(b.bUpdate);
            for (int i = 0; i < 3; ++i)
            {
                msg.Write(b.sHelpUser[i]);
            }
        }

        public static void Read(Message msg, out SAREAOPEN b)
        {
            b = new SAREAOPEN();
            msg.Read(ref b.iArea);
            msg.Read(ref b.iOpenType);
            msg.Read(ref b.bUpdate);
            for (int i = 0; i < 3; ++i)
            {
                msg.Read(out b.sHelpUser[i]);
            }
        }

        /// <summary>
        /// Skill index and level only, whereas SCHARSKILL also carries iUsePosx.
        /// </summary>
        public static void Write(Message msg, STEAMSKILL b)
        {
            msg.Write(b.iSkillIndex);
            msg.Write(b.iSkillLevel);
        }

        public static void Read(Message msg, out STEAMSKILL b)
        {
            b = new STEAMSKILL();
            msg.Read(ref b.iSkillIndex);
            msg.Read(ref b.iSkillLevel);
        }

        /// <summary>
        /// The largest composite here. It writes twelve scalar fields, then 5 skills, 6 equipment
        /// entries, 4 mercenaries, one deck and 10 team skills, each group through this class's
        /// overloads and none with a count. The Read below must keep both the group order and the
        /// loop bounds identical.
        /// </summary>
        public static void Write(Message msg, SDUELRIVAL b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.szName);
            msg.Write(b.iGender);
            msg.Write(b.iHairType);
            msg.Write(b.iHairColor);
            msg.Write(b.iFaceType);
            msg.Write(b.iClass);
            msg.Write(b.iLevel);
            msg.Write(b.iTactics);
            msg.Write(b.iDuelPoint);
            msg.Write(b.iFormation);
            msg.Write(b.iFLevel);
            for (int i = 0; i < 5; ++i)
            {
                Write(msg, b.sSkill[i]);
            }
            for (int i = 0; i < 6; ++i)
            {
                Write(msg, b.sEquip[i]);
            }
            for (int i = 0; i < 4; ++i)
            {
                Write(msg, b.sMercenary[i]);
            }
            Write(msg, b.sDeckInfo);
            for (int i = 0; i < 10; ++i)
            {
                Write(msg, b.sTeamSkill[i]);
            }
        }

        /// <summary>
        /// Each out target is an array element or field on the new SDUELRIVAL, so its arrays must
        /// already be allocated to the sizes the loops use.
        /// </summary>
        public static void Read(Message msg, out SDUELRIVAL b)
        {
            b = new SDUELRIVAL();
            msg.Read(out b.iUserIndex);
            msg.Read(out b.szName);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iHairType);
            msg.Read(ref b.iHairColor);
            msg.Read(ref b.iFaceType);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iLevel);
            msg.Read(ref b.iTactics);
            msg.Read(out b.iDuelPoint);
            msg.Read(ref b.iFormation);
            msg.Read(ref b.iFLevel);
            for (int i = 0; i < 5; ++i)
            {
                Read(msg, out b.sSkill[i]);
            }
            for (int i = 0; i < 6; ++i)
            {
                Read(msg, out b.sEquip[i]);
            }
            for (int i = 0; i < 4; ++i)
            {
                Read(msg, out b.sMercenary[i]);
            }
            // sDeckInfo sits between the mercenary and team-skill groups on the wire, so it is
            // read at that same point.
            Read(msg, out b.sDeckInfo);
            for (int i = 0; i < 10; ++i)
            {
                Read(msg, out b.sTeamSkill[i]);
            }
        }

        /// <summary>
        /// Type, index, gain type and value, user and DB index, then the name last.
        /// </summary>
        public static void Write(Message msg, SALARMMESSAGE b)
        {
            msg.Write(b.Type);
            msg.Write(b.Index);
            msg.Write(b.GainType);
            msg.Write(b.GainValue);
            msg.Write(b.UserIndex);
            msg.Write(b.DBIndex);
            msg.Write(b.szName);
        }

        public static void Read(Message msg, out SALARMMESSAGE b)
        {
            b = new SALARMMESSAGE();
            msg.Read(ref b.Type);
            msg.Read(out b.Index);
            msg.Read(ref b.GainType);
            msg.Read(out b.GainValue);
            msg.Read(out b.UserIndex);
            msg.Read(ref b.DBIndex);
            msg.Read(out b.szName);
        }

        /// <summary>
        /// Ten scalar fields ending in iLastDeck, then six sEquip entries through this class's
        /// overload for their type, with no count.
        /// </summary>
        public static void Write(Message msg, SOTHERUSERINFO b)
        {
            msg.Write(b.iUserIndex);
            msg.Write(b.iUserType);
            msg.Write(b.szName);
            msg.Write(b.iGender);
            msg.Write(b.iHairType);
            msg.Write(b.iHairColor);
            msg.Write(b.iFaceType);
            msg.Write(b.iClass);
            msg.Write(b.iLevel);
            msg.Write(b.iLastDeck);
            for (int i = 0; i < 6; ++i)
            {
                Write(msg, b.sEquip[i]);
            }
        }

        public static void Read(Message msg, out SOTHERUSERINFO b)
        {
            b = new SOTHERUSERINFO();
            msg.Read(out b.iUserIndex);
            msg.Read(ref b.iUserType);
            msg.Read(out b.szName);
            msg.Read(ref b.iGender);
            msg.Read(ref b.iHairType);
            msg.Read(ref b.iHairColor);
            msg.Read(ref b.iFaceType);
            msg.Read(ref b.iClass);
            msg.Read(ref b.iLevel);
            msg.Read(ref b.iLastDeck);
            for (int i = 0; i < 6; ++i)
            {
                Read(msg, out b.sEquip[i]);
            }
        }

        /// <summary>
        /// Type, step and count, then the two flags bActive and bComplete.
        /// </summary>
        public static void Write(Message msg, SMISSIONINFO b)
        {
            msg.Write(b.iType);
            msg.Write(b.iStep);
            msg.Write(b.iCount);
            msg.Write(b.bActive);
            msg.Write(b.bComplete);
        }

        public static void Read(Message msg, out SMISSIONINFO b)
        {
            b = new SMISSIONINFO();
            msg.Read(out b.iType);
            msg.Read(ref b.iStep);
            msg.Read(out b.iCount);
            msg.Read(ref b.bActive);
            msg.Read(ref b.bComplete);
        }

        /// <summary>
        /// Seven purchase fields passed through as they are. In the Read, PurchaseState is the only
        /// field taken by ref; the rest use out.
        /// </summary>
        public static void Write(Message msg, SPURCHASE_MARKET b)
        {
            msg.Write(b.PackageName);
            msg.Write(b.OrderID);
            msg.Write(b.ProductID);
            msg.Write(b.DeveloperPayload);
            msg.Write(b.PurchaseState);
            msg.Write(b.PurchaseToken);
            msg.Write(b.Signature);
        }

        public static void Read(Message msg, out SPURCHASE_MARKET b)
        {
            b = new SPURCHASE_MARKET();
            msg.Read(out b.PackageName);
            msg.Read(out b.OrderID);
            msg.Read(out b.ProductID);
            msg.Read(out b.DeveloperPayload);
            msg.Read(ref b.PurchaseState);
            msg.Read(out b.PurchaseToken);
            msg.Read(out b.Signature);
        }

        /// <summary>
        /// Index, day of week, start and end hour, then iEvnetType and iEvnetRate.
        /// </summary>
        public static void Write(Message msg, SEVENT_BUFF b)
        {
            msg.Write(b.iIndex);
            msg.Write(b.iDayOfWeek);
            msg.Write(b.iStartHour);
            msg.Write(b.iEndHour);
            msg.Write(b.iEvnetType);
            msg.Write(b.iEvnetRate);
        }

        public static void Read(Message msg, out SEVENT_BUFF b)
        {
            b = new SEVENT_BUFF();
            msg.Read(out b.iIndex);
            msg.Read(ref b.iDayOfWeek);
            msg.Read(ref b.iStartHour);
            msg.Read(ref b.iEndHour);
            msg.Read(ref b.iEvnetType);
            msg.Read(ref b.iEvnetRate);
        }

        /// <summary>
        /// Same count-prefixed layout as the other record lists, with six fields per SEVENT_BUFF.
        /// </summary>
        public static void Write(Message msg, FastArray<SEVENT_BUFF> b)
        {
            int iCount = b.Count;
            msg.WriteScalar(iCount);
            for (int i = 0; i < iCount; ++i)
            {
                Write(msg, b[i]);
            }
        }

        public static void Read(Message msg, out FastArray<SEVENT_BUFF> b)
        {
            b = new FastArray<SEVENT_BUFF>();
            int iCount = 0;
            msg.ReadScalar(ref iCount);
            for (int i = 0; i < iCount; ++i)
            {
                SEVENT_BUFF sTemp;
                Read(msg, out sTemp);
                b.Add(sTemp);
            }
        }

        /// <summary>
        /// Five fields, ProductID first and TransactionState last.
        /// </summary>
        public static void Write(Message msg, SPURCHASE_STORE b)
        {
            msg.Write(b.ProductID);
            msg.Write(b.TransactionID);
            msg.Write(b.ReceiptData);
            msg.Write(b.Quantity);
            msg.Write(b.TransactionState);
        }

        public static void Read(Message msg, out SPURCHASE_STORE b)
        {
            b = new SPURCHASE_STORE();
            msg.Read(out b.ProductID);
            msg.Read(out b.TransactionID);
            msg.Read(out b.ReceiptData);
            msg.Read(out b.Quantity);
            msg.Read(ref b.TransactionState);
        }

        /// <summary>
        /// Five package counters in a fixed order, with no count prefix.
        /// </summary>
        public static void Write(Message msg, SBUYPACKAGE b)
        {
            msg.Write(b.iBeginnerPack);
            msg.Write(b.iMonthlyPack);
            msg.Write(b.iClassPack);
            msg.Write(b.iTempPack1);
            msg.Write(b.iTempPack2);
        }

        public static void Read(Message msg, out SBUYPACKAGE b)
        {
            b = new SBUYPACKAGE();
            msg.Read(ref b.iBeginnerPack);
            msg.Read(ref b.iMonthlyPack);
            msg.Read(ref b.iClassPack);
            msg.Read(ref b.iTempPack1);
            msg.Read(ref b.iTempPack2);
        }
        #endregion Marshaler 확장
    }
}
