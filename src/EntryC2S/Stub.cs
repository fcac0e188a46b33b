/*
 * Decodes incoming remote-call messages and dispatches each one to a typed handler method.
 * ProcessReceivedMessage reads a message ID, selects the matching case, builds an RmiContext from
 * the received message, unmarshals that call's parameters in a fixed order, and invokes the
 * handler with the sender's host ID, the context and the decoded values. Each handler call can be
 * wrapped in two optional steps: a comma-separated trace sent through NotifyCallFromStub when
 * enableNotifyCallFromStub is set, and a pair of before/after profiling summaries when
 * enableStubProfiling is set. An ID that cannot be read, or that has no case, rewinds the read
 * offset and returns false. Any matched ID returns true.
 */
using System;
using UnityEngine;
using MysticTower;

namespace EntryC2S
{
    internal partial class Stub : Nettention.Proud.RmiStub
    {
        /// <summary>
        /// Returns true when the message ID matches a case, and false otherwise. On a match the
        /// message is consumed and its read offset is left after the last parameter. On a miss the
        /// offset is rewound to where the caller left it. hostTag is never inspected here; it is
        /// copied unchanged into the context and into both profiling summaries so that handlers and
        /// profilers can see it.
        /// </summary>
        public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, System.Object hostTag)
        {
            // Captured once and reused as the handler's first argument and as hostID in both
            // summaries. rmiContext.sentFrom reads the same RemoteHostID property again, so the
            // two values come from one source.
            Nettention.Proud.HostID remote = pa.RemoteHostID;
            // HostID_None only produces a warning. Processing continues, so a handler can still be
            // called with remote equal to HostID_None and must cope with that itself.
            if (remote == Nettention.Proud.HostID.HostID_None)
            {
                // The warning receives the same value that was just tested, so it always reports
                // HostID_None.
                ShowUnknownHostIDWarning(remote);
            }

            // Every Read below advances this message's ReadOffset. The order of the reads in each
            // case therefore is the payload layout and must match the order in which the sender
            // wrote the values.
            Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
            // The offset is saved before the ID is consumed. Both early exits that return false
            // restore it, leaving the message as it was handed in for whatever processes it next.
            int __myReadOffset = __msg.ReadOffset;
            // Declared as Nettention.Proud.RmiID because the ID is read straight off the wire. The
            // case labels compare it against this stub's RmiID constants.
            Nettention.Proud.RmiID __msgID;
            // This read fails when the remaining bytes cannot form an ID, for example on an empty
            // message. Nothing past this point runs in that case.
            if (!__msg.Read(out __msgID))
            {
                // Undoes any partial advance made by the failed ID read, so the offset is exactly
                // the saved value again.
                __msg.ReadOffset = __myReadOffset;
                // Returning false here is the same outcome as an unknown ID: the message is
                // reported as not handled by this stub.
                return false;
            }

            // Every case runs the same sequence: fresh context, parameter reads in declared order,
            // post-read check, optional trace, optional before-summary, timed handler call,
            // warning if the handler returns false, optional after-summary. Adding or changing a
            // parameter means updating its read, its trace line and the handler call together, or
            // the later values will be misread.
            switch (__msgID)
            {
                // RequestFirstLogon payload: one byte, then three strings. With values 7, "a",
                // "b", "c" the trace built below is "7,a,b,c,".
                case RmiID.RequestFirstLogon_R2A_S:
                    {

                        // A new context is built per message, so no state leaks between calls. It
                        // records the sender, whether the message was relayed, the hostTag, and
                        // the encryption and compression modes the message arrived with, which
                        // lets a handler check how the call was delivered.
                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        // Each parameter is read into a local in the sender's order. Reading a
                        // string where a byte was written would shift every later value. The bool
                        // result of each Read is not inspected here, so a short payload still
                        // reaches the post-read check and the handler.
                        byte Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        System.String Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        System.String Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        System.String Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        // Runs after the last parameter so that it sees the final read position.
                        // This case passes its name as a literal string rather than an RmiName_
                        // constant, and the same literal recurs in the trace, both summaries and
                        // the warning of this case, so a rename has to touch all of them.
                        core.PostCheckReadMessage(__msg, "RequestFirstLogon");

                        // The trace string is only assembled when tracing is on, so the
                        // concatenation costs nothing otherwise.
                        if (enableNotifyCallFromStub)
                        {
                            // Starts empty and appends "value," per parameter, so the result
                            // always ends with a trailing comma. A byte prints as a decimal number
                            // from 0 to 255.
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFirstLogon_R2A_S, "RequestFirstLogon", strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            // The before-summary carries no timing. It only identifies which call
                            // is about to run, for which host and with which tag.
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFirstLogon_R2A_S; sumHint.rmiName = "RequestFirstLogon"; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            // Called before __begin is taken, so time spent in BeforeRmiInvocation
                            // is not part of elapsedTime.
                            this.BeforeRmiInvocation(sumHint);
                        }

                        // Taken whether or not profiling is on, because only the after-summary
                        // uses it. The measured span covers the handler and, when the handler
                        // returns false, the not-implemented warning as well.
                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The handler receives the sender twice: as remote, and inside
                        // rmiContext.sentFrom. Both hold the same RemoteHostID.
                        bool __ret = RequestFirstLogon(remote, rmiContext, Param1, Param2, Param3, Param4);

                        // A false result only produces a warning. ProcessReceivedMessage still
                        // returns true for this message, because the ID matched.
                        if (false == __ret)
                        {
                            // The warning is keyed by the call's name, so it shows which handler
                            // reported that it was not implemented.
                            core.ShowNotImplementedRmiWarning("RequestFirstLogon");
                        }

                        // The flag is read again instead of being remembered from the
                        // before-summary. If it changes while the handler runs, one summary can
                        // appear without its partner.
                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            // elapsedTime is the difference in milliseconds. For example, if
                            // __begin is 5000 and GetTimeMs returns 5003 here, the summary records
                            // 3.
                            sum.rmiID = RmiID.RequestFirstLogon_R2A_S; sum.rmiName = "RequestFirstLogon"; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    // Leaves the switch and falls through to the final return true. The read
                    // offset stays after the last parameter.
                    break;
                // RequestNextLogon payload: a string, then a Guid. Guid.ToString gives the
                // hyphenated 36-character form, so the trace has the string, a comma, that
                // 36-character text and a final comma.
                case RmiID.RequestNextLogon_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        System.String Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        System.Guid Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        // From this case on, the name comes from an RmiName_ constant. The
                        // post-read check, the trace, both summaries and the warning then all use
                        // one spelling.
                        core.PostCheckReadMessage(__msg, RmiName_RequestNextLogon);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestNextLogon_R2A_S, RmiName_RequestNextLogon, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestNextLogon_R2A_S; sumHint.rmiName = RmiName_RequestNextLogon; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        // The space after "Proud." is just whitespace between tokens. This is the
                        // same PreciseCurrentTime.GetTimeMs call used in the other cases.
                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Param2 reaches the handler as a System.Guid value. Only the trace turns
                        // it into text.
                        bool __ret = RequestNextLogon(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestNextLogon);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestNextLogon_R2A_S; sum.rmiName = RmiName_RequestNextLogon; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestChangeUserType payload: int, byte, string, string. With 1001, 2, "a", "b"
                // the trace becomes "1001,2,a,b,".
                case RmiID.RequestChangeUserType_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        // The byte sits between the int and the first string. It can hold 0 to 255
                        // and is passed to the handler as Param2 without conversion.
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        System.String Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        System.String Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestChangeUserType);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestChangeUserType_R2A_S, RmiName_RequestChangeUserType, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestChangeUserType_R2A_S; sumHint.rmiName = RmiName_RequestChangeUserType; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        bool __ret = RequestChangeUserType(remote, rmiContext, Param1, Param2, Param3, Param4);

                        // A false return from RequestChangeUserType produces the warning under its
                        // constant name. It does not skip the after-summary and does not change
                        // the method's result.
                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestChangeUserType);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestChangeUserType_R2A_S; sum.rmiName = RmiName_RequestChangeUserType; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestUserInfoDelete payload: int, byte, string. For example, values 10, 0, "s"
                // trace as "10,0,s,".
                case RmiID.RequestUserInfoDelete_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        System.String Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        // Checks the read position after the third value. The constant name passed
                        // here identifies the call in any report the check produces.
                        core.PostCheckReadMessage(__msg, RmiName_RequestUserInfoDelete);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestUserInfoDelete_R2A_S, RmiName_RequestUserInfoDelete, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestUserInfoDelete_R2A_S; sumHint.rmiName = RmiName_RequestUserInfoDelete; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Three decoded values follow remote and rmiContext, in the same order
                        // they were read.
                        bool __ret = RequestUserInfoDelete(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestUserInfoDelete);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestUserInfoDelete_R2A_S; sum.rmiName = RmiName_RequestUserInfoDelete; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestUserInfoDeleteCancel payload: a string first, then a byte. This is the
                // reverse of the int-byte-string start of the previous case, so the two layouts
                // are not interchangeable.
                case RmiID.RequestUserInfoDeleteCancel_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        System.String Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestUserInfoDeleteCancel);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            // With "s" and 4 the finished trace is "s,4,". The byte prints as a
                            // plain decimal number.
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestUserInfoDeleteCancel_R2A_S, RmiName_RequestUserInfoDeleteCancel, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestUserInfoDeleteCancel_R2A_S; sumHint.rmiName = RmiName_RequestUserInfoDeleteCancel; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The handler gets the string as Param1 and the byte as Param2, mirroring
                        // the read order.
                        bool __ret = RequestUserInfoDeleteCancel(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestUserInfoDeleteCancel);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestUserInfoDeleteCancel_R2A_S; sum.rmiName = RmiName_RequestUserInfoDeleteCancel; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestCreateChar payload: int, string, then five bytes, seven values in all,
                // which is the longest fixed list in this stub. A trace for 1, "n", 0, 1, 2, 3, 4
                // is "1,n,0,1,2,3,4,".
                case RmiID.RequestCreateChar_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        System.String Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        // The five trailing bytes are read one after another. They can only be
                        // told apart by position, so their order must stay identical to the
                        // sender's.
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);
                        byte Param6;
                        Nettention.Proud.Marshaler.Read(__msg, out Param6);
                        byte Param7;
                        Nettention.Proud.Marshaler.Read(__msg, out Param7);

                        core.PostCheckReadMessage(__msg, RmiName_RequestCreateChar);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            strNotify += Param6.ToString() + ",";
                            strNotify += Param7.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestCreateChar_R2A_S, RmiName_RequestCreateChar, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestCreateChar_R2A_S; sumHint.rmiName = RmiName_RequestCreateChar; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // All seven values are passed positionally. Inserting a new byte in the
                        // middle would shift Param4 to Param7 at every call site as well as in the
                        // reads.
                        bool __ret = RequestCreateChar(remote, rmiContext, Param1, Param2, Param3, Param4, Param5, Param6, Param7);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestCreateChar);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestCreateChar_R2A_S; sum.rmiName = RmiName_RequestCreateChar; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestCharInfo payload is a single int, so the trace is just that number plus a
                // comma, for example "55,".
                case RmiID.RequestCharInfo_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        // With one int read, this check runs immediately after that read.
                        core.PostCheckReadMessage(__msg, RmiName_RequestCharInfo);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestCharInfo_R2A_S, RmiName_RequestCharInfo, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestCharInfo_R2A_S; sumHint.rmiName = RmiName_RequestCharInfo; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Only one decoded value reaches the handler, after remote and rmiContext.
                        bool __ret = RequestCharInfo(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestCharInfo);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestCharInfo_R2A_S; sum.rmiName = RmiName_RequestCharInfo; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestCharPosition payload: int, then byte. Values 9 and 2 trace as "9,2,".
                case RmiID.RequestCharPosition_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestCharPosition);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestCharPosition_R2A_S, RmiName_RequestCharPosition, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestCharPosition_R2A_S; sumHint.rmiName = RmiName_RequestCharPosition; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The byte arrives as Param2, so its range is limited to 0 to 255 before
                        // the handler ever sees it.
                        bool __ret = RequestCharPosition(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestCharPosition);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestCharPosition_R2A_S; sum.rmiName = RmiName_RequestCharPosition; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestPotionInfo payload is a single int, read and traced the same way as in
                // RequestCharInfo. For example, 12 gives "12,".
                case RmiID.RequestPotionInfo_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        core.PostCheckReadMessage(__msg, RmiName_RequestPotionInfo);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestPotionInfo_R2A_S, RmiName_RequestPotionInfo, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestPotionInfo_R2A_S; sumHint.rmiName = RmiName_RequestPotionInfo; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The not-implemented check below depends entirely on this return value. A
                        // handler that does its work but returns false still triggers the warning.
                        bool __ret = RequestPotionInfo(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestPotionInfo);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestPotionInfo_R2A_S; sum.rmiName = RmiName_RequestPotionInfo; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestPostBoxList payload is one int. The trace for 3 is "3,".
                case RmiID.RequestPostBoxList_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        core.PostCheckReadMessage(__msg, RmiName_RequestPostBoxList);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestPostBoxList_R2A_S, RmiName_RequestPostBoxList, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestPostBoxList_R2A_S; sumHint.rmiName = RmiName_RequestPostBoxList; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Timing starts on the line before this call, so the after-summary's
                        // elapsedTime is essentially this handler's duration.
                        bool __ret = RequestPostBoxList(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestPostBoxList);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestPostBoxList_R2A_S; sum.rmiName = RmiName_RequestPostBoxList; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBattleStageStart payload: int, int, byte, byte, bool, int. A bool prints
                // as "True" or "False", so 1, 2, 3, 4, true, 5 traces as "1,2,3,4,True,5,".
                case RmiID.RequestBattleStageStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        // The bool is read between the second byte and the last int. Its position,
                        // not its type, is what keeps the final int aligned.
                        bool Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);
                        int Param6;
                        Nettention.Proud.Marshaler.Read(__msg, out Param6);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBattleStageStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            strNotify += Param6.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBattleStageStart_R2A_S, RmiName_RequestBattleStageStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBattleStageStart_R2A_S; sumHint.rmiName = RmiName_RequestBattleStageStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Six values are forwarded in read order, with the bool as Param5 and the
                        // trailing int as Param6.
                        bool __ret = RequestBattleStageStart(remote, rmiContext, Param1, Param2, Param3, Param4, Param5, Param6);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleStageStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBattleStageStart_R2A_S; sum.rmiName = RmiName_RequestBattleStageStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBattleStageEnd payload: int, int, byte, bool. Values 1, 2, 3, false trace
                // as "1,2,3,False,".
                case RmiID.RequestBattleStageEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        bool Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        // The check runs after the bool, the last of four reads for this call.
                        core.PostCheckReadMessage(__msg, RmiName_RequestBattleStageEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBattleStageEnd_R2A_S, RmiName_RequestBattleStageEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBattleStageEnd_R2A_S; sumHint.rmiName = RmiName_RequestBattleStageEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Param4 is the bool read last, so a false value here is a decoded
                        // parameter and is not the handler's return value.
                        bool __ret = RequestBattleStageEnd(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleStageEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBattleStageEnd_R2A_S; sum.rmiName = RmiName_RequestBattleStageEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBattlePhaseStart payload: int, int, byte, byte. For example, 8, 9, 1, 2
                // trace as "8,9,1,2,".
                case RmiID.RequestBattlePhaseStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBattlePhaseStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBattlePhaseStart_R2A_S, RmiName_RequestBattlePhaseStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBattlePhaseStart_R2A_S; sumHint.rmiName = RmiName_RequestBattlePhaseStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The two bytes reach the handler as Param3 and Param4, each limited to 0
                        // to 255 by its type.
                        bool __ret = RequestBattlePhaseStart(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattlePhaseStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBattlePhaseStart_R2A_S; sum.rmiName = RmiName_RequestBattlePhaseStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBattlePhaseEnd payload: int, int, byte, byte, bool, then a
                // FastArray<byte>. This is the first case whose last parameter is read by
                // MysticTower.Marshaler instead of Nettention.Proud.Marshaler.
                case RmiID.RequestBattlePhaseEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        bool Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);
                        Nettention.Proud.FastArray<byte> Param6;
                        // The FastArray is read with the MysticTower.Marshaler overload. It must
                        // stay last to match its position in the sender's layout.
                        MysticTower.Marshaler.Read(__msg, out Param6);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBattlePhaseEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            // The array is appended through its own ToString. The trace therefore
                            // shows whatever that method returns, not necessarily the individual
                            // bytes.
                            strNotify += Param6.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBattlePhaseEnd_R2A_S, RmiName_RequestBattlePhaseEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBattlePhaseEnd_R2A_S; sumHint.rmiName = RmiName_RequestBattlePhaseEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Param6 is passed as the FastArray<byte> instance read above, not as a
                        // copy made here.
                        bool __ret = RequestBattlePhaseEnd(remote, rmiContext, Param1, Param2, Param3, Param4, Param5, Param6);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattlePhaseEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBattlePhaseEnd_R2A_S; sum.rmiName = RmiName_RequestBattlePhaseEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestSecretStageStart payload: int, int, byte, byte, which is the same shape
                // as RequestBattlePhaseStart but with its own ID and handler. For example, 3, 4,
                // 5, 6 trace as "3,4,5,6,".
                case RmiID.RequestSecretStageStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestSecretStageStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestSecretStageStart_R2A_S, RmiName_RequestSecretStageStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestSecretStageStart_R2A_S; sumHint.rmiName = RmiName_RequestSecretStageStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The timing, warning and summaries here use only
                        // RmiName_RequestSecretStageStart and RmiID.RequestSecretStageStart_R2A_S,
                        // so these reports stay separate from similar-looking calls.
                        bool __ret = RequestSecretStageStart(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestSecretStageStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestSecretStageStart_R2A_S; sum.rmiName = RmiName_RequestSecretStageStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestSecretStageEnd payload: int, int, byte, bool. With 1, 2, 0, true the
                // trace is "1,2,0,True,".
                case RmiID.RequestSecretStageEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        bool Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestSecretStageEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestSecretStageEnd_R2A_S, RmiName_RequestSecretStageEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestSecretStageEnd_R2A_S; sumHint.rmiName = RmiName_RequestSecretStageEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The bool arrives as Param4. It is distinct from the handler's own bool
                        // return value checked below.
                        bool __ret = RequestSecretStageEnd(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestSecretStageEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestSecretStageEnd_R2A_S; sum.rmiName = RmiName_RequestSecretStageEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestTowerStageStart payload: int, int, byte. For example, 100, 3, 1 trace as
                // "100,3,1,".
                case RmiID.RequestTowerStageStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestTowerStageStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestTowerStageStart_R2A_S, RmiName_RequestTowerStageStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestTowerStageStart_R2A_S; sumHint.rmiName = RmiName_RequestTowerStageStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Three decoded values are forwarded. The handler also receives the
                        // context that records the encryption and compression modes of this
                        // message.
                        bool __ret = RequestTowerStageStart(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTowerStageStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestTowerStageStart_R2A_S; sum.rmiName = RmiName_RequestTowerStageStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestTowerStageEnd payload: int, int, bool, int. Here the bool sits third,
                // before a final int, so 5, 6, true, 7 traces as "5,6,True,7,".
                case RmiID.RequestTowerStageEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        bool Param3;
                        // Misplacing this bool read would make the trailing int start at the wrong
                        // offset.
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestTowerStageEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestTowerStageEnd_R2A_S, RmiName_RequestTowerStageEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestTowerStageEnd_R2A_S; sumHint.rmiName = RmiName_RequestTowerStageEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The final int reaches the handler as Param4, after the bool.
                        bool __ret = RequestTowerStageEnd(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTowerStageEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestTowerStageEnd_R2A_S; sum.rmiName = RmiName_RequestTowerStageEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryRegist payload: int, int, then three bytes. With 1, 2, 3, 4, 5
                // the trace is "1,2,3,4,5,".
                case RmiID.RequestMercenaryRegist_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryRegist);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryRegist_R2A_S, RmiName_RequestMercenaryRegist, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryRegist_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryRegist; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Five values are forwarded positionally. The three bytes are
                        // distinguished only by their order.
                        bool __ret = RequestMercenaryRegist(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryRegist);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryRegist_R2A_S; sum.rmiName = RmiName_RequestMercenaryRegist; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryRelease payload has the same int, int, byte, byte, byte shape as
                // RequestMercenaryRegist. For example, 7, 8, 0, 1, 2 trace as "7,8,0,1,2,".
                case RmiID.RequestMercenaryRelease_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryRelease);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryRelease_R2A_S, RmiName_RequestMercenaryRelease, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryRelease_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryRelease; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The handler's bool result only controls the warning below. It does not
                        // alter what ProcessReceivedMessage returns.
                        bool __ret = RequestMercenaryRelease(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryRelease);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryRelease_R2A_S; sum.rmiName = RmiName_RequestMercenaryRelease; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryMove payload: int, int, byte, byte, byte. For example, 11, 12,
                // 1, 2, 3 trace as "11,12,1,2,3,".
                case RmiID.RequestMercenaryMove_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        // Run after the fifth read. The RmiName_RequestMercenaryMove constant
                        // labels anything this check reports.
                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryMove);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryMove_R2A_S, RmiName_RequestMercenaryMove, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryMove_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryMove; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        bool __ret = RequestMercenaryMove(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryMove);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryMove_R2A_S; sum.rmiName = RmiName_RequestMercenaryMove; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestDeckFormationChange payload: int, byte, byte. For example, 2, 1, 0 trace
                // as "2,1,0,".
                case RmiID.RequestDeckFormationChange_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestDeckFormationChange);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestDeckFormationChange_R2A_S, RmiName_RequestDeckFormationChange, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestDeckFormationChange_R2A_S; sumHint.rmiName = RmiName_RequestDeckFormationChange; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Both bytes are forwarded as read, so any value from 0 to 255 can reach
                        // the handler.
                        bool __ret = RequestDeckFormationChange(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestDeckFormationChange);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestDeckFormationChange_R2A_S; sum.rmiName = RmiName_RequestDeckFormationChange; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenarySell payload: int, int, byte. For example, 4, 40, 1 trace as
                // "4,40,1,".
                case RmiID.RequestMercenarySell_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenarySell);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenarySell_R2A_S, RmiName_RequestMercenarySell, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenarySell_R2A_S; sumHint.rmiName = RmiName_RequestMercenarySell; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The same three-value shape is used by RequestMercenaryLevelUP and
                        // RequestItemSell, but each is routed only by its own message ID.
                        bool __ret = RequestMercenarySell(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenarySell);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenarySell_R2A_S; sum.rmiName = RmiName_RequestMercenarySell; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryLevelUP payload: int, int, byte. For example, 6, 60, 2 trace as
                // "6,60,2,".
                case RmiID.RequestMercenaryLevelUP_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryLevelUP);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryLevelUP_R2A_S, RmiName_RequestMercenaryLevelUP, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryLevelUP_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryLevelUP; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The elapsed time recorded for this call runs from the timestamp just
                        // above until the after-summary, so it includes the warning when this
                        // returns false.
                        bool __ret = RequestMercenaryLevelUP(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryLevelUP);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryLevelUP_R2A_S; sum.rmiName = RmiName_RequestMercenaryLevelUP; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryEnchant payload: int, int, byte, int, byte. A trace for 1, 2, 3,
                // 4, 5 is "1,2,3,4,5,".
                case RmiID.RequestMercenaryEnchant_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        // A second int follows the first byte. Bytes and ints alternate here, so
                        // each read's type must match exactly to stay aligned.
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryEnchant);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryEnchant_R2A_S, RmiName_RequestMercenaryEnchant, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryEnchant_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryEnchant; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Five values are forwarded in read order, with ints at Param1, Param2 and
                        // Param4.
                        bool __ret = RequestMercenaryEnchant(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryEnchant);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryEnchant_R2A_S; sum.rmiName = RmiName_RequestMercenaryEnchant; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryCombine payload mirrors RequestMercenaryEnchant: int, int, byte,
                // int, byte. For example, 9, 8, 7, 6, 5 trace as "9,8,7,6,5,".
                case RmiID.RequestMercenaryCombine_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryCombine);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryCombine_R2A_S, RmiName_RequestMercenaryCombine, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryCombine_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryCombine; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Although the shape matches RequestMercenaryEnchant, this call goes to
                        // RequestMercenaryCombine and is profiled under its own name and ID.
                        bool __ret = RequestMercenaryCombine(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryCombine);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryCombine_R2A_S; sum.rmiName = RmiName_RequestMercenaryCombine; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryLimitOff payload: int, int, byte, int, byte. For example, 1, 1,
                // 0, 2, 3 trace as "1,1,0,2,3,".
                case RmiID.RequestMercenaryLimitOff_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryLimitOff);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryLimitOff_R2A_S, RmiName_RequestMercenaryLimitOff, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryLimitOff_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryLimitOff; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // A false return here produces a warning named by
                        // RmiName_RequestMercenaryLimitOff.
                        bool __ret = RequestMercenaryLimitOff(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryLimitOff);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryLimitOff_R2A_S; sum.rmiName = RmiName_RequestMercenaryLimitOff; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryPosition payload: int, int, byte, byte. For example, 5, 50, 1, 4
                // trace as "5,50,1,4,".
                case RmiID.RequestMercenaryPosition_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryPosition);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryPosition_R2A_S, RmiName_RequestMercenaryPosition, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryPosition_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryPosition; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Four values are passed in the same order they were read.
                        bool __ret = RequestMercenaryPosition(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryPosition);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryPosition_R2A_S; sum.rmiName = RmiName_RequestMercenaryPosition; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMercenaryUpgrade payload: int, int, byte, int, byte, the same interleaved
                // layout as RequestMercenaryEnchant. For example, 2, 3, 4, 5, 6 trace as
                // "2,3,4,5,6,".
                case RmiID.RequestMercenaryUpgrade_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMercenaryUpgrade);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMercenaryUpgrade_R2A_S, RmiName_RequestMercenaryUpgrade, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMercenaryUpgrade_R2A_S; sumHint.rmiName = RmiName_RequestMercenaryUpgrade; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The interleaved int and byte parameters keep their positions as Param1
                        // to Param5.
                        bool __ret = RequestMercenaryUpgrade(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMercenaryUpgrade);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMercenaryUpgrade_R2A_S; sum.rmiName = RmiName_RequestMercenaryUpgrade; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestItemEquip payload: int, int, byte, byte. For example, 1, 300, 2, 0 trace
                // as "1,300,2,0,".
                case RmiID.RequestItemEquip_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestItemEquip);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestItemEquip_R2A_S, RmiName_RequestItemEquip, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestItemEquip_R2A_S; sumHint.rmiName = RmiName_RequestItemEquip; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // As in every case, the handler's return value only decides whether the
                        // not-implemented warning fires.
                        bool __ret = RequestItemEquip(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestItemEquip);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestItemEquip_R2A_S; sum.rmiName = RmiName_RequestItemEquip; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestItemRelease payload: int, int, byte, byte, the same shape as
                // RequestItemEquip. For example, 1, 300, 2, 0 trace as "1,300,2,0,".
                case RmiID.RequestItemRelease_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        byte Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestItemRelease);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestItemRelease_R2A_S, RmiName_RequestItemRelease, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestItemRelease_R2A_S; sumHint.rmiName = RmiName_RequestItemRelease; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The profiling summaries for this call carry
                        // RmiID.RequestItemRelease_R2A_S, which keeps them distinct from the
                        // identically shaped RequestItemEquip.
                        bool __ret = RequestItemRelease(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestItemRelease);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestItemRelease_R2A_S; sum.rmiName = RmiName_RequestItemRelease; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestItemSell payload: int, int, byte. For example, 3, 33, 1 trace as
                // "3,33,1,".
                case RmiID.RequestItemSell_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestItemSell);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestItemSell_R2A_S, RmiName_RequestItemSell, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestItemSell_R2A_S; sumHint.rmiName = RmiName_RequestItemSell; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Three values are forwarded after remote and rmiContext.
                        bool __ret = RequestItemSell(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestItemSell);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestItemSell_R2A_S; sum.rmiName = RmiName_RequestItemSell; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestItemEnchant payload: int, int, byte, int, byte. For example, 1, 2, 3, 4,
                // 5 trace as "1,2,3,4,5,".
                case RmiID.RequestItemEnchant_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        byte Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestItemEnchant);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestItemEnchant_R2A_S, RmiName_RequestItemEnchant, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestItemEnchant_R2A_S; sumHint.rmiName = RmiName_RequestItemEnchant; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The fourth value is an int, not a byte, so Param4 can exceed 255 even
                        // though its neighbours cannot.
                        bool __ret = RequestItemEnchant(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestItemEnchant);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestItemEnchant_R2A_S; sum.rmiName = RmiName_RequestItemEnchant; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestSkillLearn payload: int, short, byte, bool. A short holds -32768 to
                // 32767, so 1, 200, 3, true traces as "1,200,3,True,".
                case RmiID.RequestSkillLearn_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        // This is the first short in the stub. Its read must use the short
                        // overload so that it consumes the same width the sender wrote.
                        short Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        bool Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestSkillLearn);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestSkillLearn_R2A_S, RmiName_RequestSkillLearn, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestSkillLearn_R2A_S; sumHint.rmiName = RmiName_RequestSkillLearn; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The short arrives as Param2. It can be negative, unlike the byte that
                        // follows it.
                        bool __ret = RequestSkillLearn(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestSkillLearn);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestSkillLearn_R2A_S; sum.rmiName = RmiName_RequestSkillLearn; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestSkillSetting payload: int, short, byte. For example, 1, -5, 2 trace as
                // "1,-5,2,", since a negative short keeps its sign in ToString.
                case RmiID.RequestSkillSetting_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        short Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestSkillSetting);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestSkillSetting_R2A_S, RmiName_RequestSkillSetting, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestSkillSetting_R2A_S; sumHint.rmiName = RmiName_RequestSkillSetting; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Three values are forwarded, with the short in the middle position.
                        bool __ret = RequestSkillSetting(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestSkillSetting);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestSkillSetting_R2A_S; sum.rmiName = RmiName_RequestSkillSetting; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestSkillRelease payload: int, short, byte, the same layout as
                // RequestSkillSetting. For example, 2, 10, 0 trace as "2,10,0,".
                case RmiID.RequestSkillRelease_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        short Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestSkillRelease);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestSkillRelease_R2A_S, RmiName_RequestSkillRelease, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestSkillRelease_R2A_S; sumHint.rmiName = RmiName_RequestSkillRelease; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Only RmiID.RequestSkillRelease_R2A_S reaches this handler, even though
                        // RequestSkillSetting has the same parameter types.
                        bool __ret = RequestSkillRelease(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestSkillRelease);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestSkillRelease_R2A_S; sum.rmiName = RmiName_RequestSkillRelease; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyMercenary payload: int, byte, byte, int, bool. For example, 1, 2, 3,
                // 400, false trace as "1,2,3,400,False,".
                case RmiID.RequestBuyMercenary_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        // The bool is the final read. The post-read check that follows sees the
                        // offset just past it.
                        bool Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyMercenary);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyMercenary_R2A_S, RmiName_RequestBuyMercenary, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyMercenary_R2A_S; sumHint.rmiName = RmiName_RequestBuyMercenary; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Five values are forwarded, with the bool last as Param5.
                        bool __ret = RequestBuyMercenary(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyMercenary);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyMercenary_R2A_S; sum.rmiName = RmiName_RequestBuyMercenary; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyItem payload: int, byte, byte, int, bool, the same layout as
                // RequestBuyMercenary. For example, 5, 1, 1, 10, true trace as "5,1,1,10,True,".
                case RmiID.RequestBuyItem_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        bool Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyItem);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyItem_R2A_S, RmiName_RequestBuyItem, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyItem_R2A_S; sumHint.rmiName = RmiName_RequestBuyItem; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The trailing bool reaches the handler as Param5. It is unrelated to the
                        // bool the handler returns.
                        bool __ret = RequestBuyItem(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyItem);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyItem_R2A_S; sum.rmiName = RmiName_RequestBuyItem; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyGamePotion payload: int, byte, byte, int. For example, 1, 0, 2, 99
                // trace as "1,0,2,99,".
                case RmiID.RequestBuyGamePotion_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyGamePotion);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyGamePotion_R2A_S, RmiName_RequestBuyGamePotion, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyGamePotion_R2A_S; sumHint.rmiName = RmiName_RequestBuyGamePotion; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Four values are forwarded, the last being an int that can take any
                        // 32-bit value.
                        bool __ret = RequestBuyGamePotion(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyGamePotion);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyGamePotion_R2A_S; sum.rmiName = RmiName_RequestBuyGamePotion; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyGameGold payload: int, byte, byte, int, the same shape as
                // RequestBuyGamePotion. For example, 2, 1, 0, 500 trace as "2,1,0,500,".
                case RmiID.RequestBuyGameGold_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyGameGold);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyGameGold_R2A_S, RmiName_RequestBuyGameGold, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyGameGold_R2A_S; sumHint.rmiName = RmiName_RequestBuyGameGold; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The timing for this call covers the handler alone, plus the warning when
                        // it returns false.
                        bool __ret = RequestBuyGameGold(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyGameGold);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyGameGold_R2A_S; sum.rmiName = RmiName_RequestBuyGameGold; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyNomalBuff payload: an int, then a FastArray<short> read by the
                // MysticTower.Marshaler overload. The array's length comes from the payload rather
                // than from a fixed count here.
                case RmiID.RequestBuyNomalBuff_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        Nettention.Proud.FastArray<short> Param2;
                        // The same MysticTower.Marshaler is used as for the FastArray<byte> in
                        // RequestBattlePhaseEnd, here with a short element type.
                        MysticTower.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyNomalBuff);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            // The array contributes whatever its ToString returns, followed by a
                            // comma, rather than a list of its elements.
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyNomalBuff_R2A_S, RmiName_RequestBuyNomalBuff, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyNomalBuff_R2A_S; sumHint.rmiName = RmiName_RequestBuyNomalBuff; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Param2 is the FastArray<short> instance decoded above.
                        bool __ret = RequestBuyNomalBuff(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyNomalBuff);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyNomalBuff_R2A_S; sum.rmiName = RmiName_RequestBuyNomalBuff; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestBuyRandomBuff payload: int, then one short, which is a single value
                // rather than an array. For example, 1, 7 trace as "1,7,".
                case RmiID.RequestBuyRandomBuff_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        short Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestBuyRandomBuff);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestBuyRandomBuff_R2A_S, RmiName_RequestBuyRandomBuff, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestBuyRandomBuff_R2A_S; sumHint.rmiName = RmiName_RequestBuyRandomBuff; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The short reaches the handler as Param2, limited to -32768 to 32767.
                        bool __ret = RequestBuyRandomBuff(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBuyRandomBuff);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestBuyRandomBuff_R2A_S; sum.rmiName = RmiName_RequestBuyRandomBuff; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendRecommand payload: int, short. For example, 10, 3 trace as "10,3,".
                case RmiID.RequestFriendRecommand_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        short Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendRecommand);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendRecommand_R2A_S, RmiName_RequestFriendRecommand, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendRecommand_R2A_S; sumHint.rmiName = RmiName_RequestFriendRecommand; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Two values are forwarded in read order.
                        bool __ret = RequestFriendRecommand(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendRecommand);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendRecommand_R2A_S; sum.rmiName = RmiName_RequestFriendRecommand; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendSearch payload: int, then a string. For example, 1 and "abc" trace
                // as "1,abc,".
                case RmiID.RequestFriendSearch_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        System.String Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendSearch);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendSearch_R2A_S, RmiName_RequestFriendSearch, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendSearch_R2A_S; sumHint.rmiName = RmiName_RequestFriendSearch; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The string is forwarded exactly as decoded, with no trimming or length
                        // check in this method.
                        bool __ret = RequestFriendSearch(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendSearch);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendSearch_R2A_S; sum.rmiName = RmiName_RequestFriendSearch; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendAdd payload: int, byte, int, string. For example, 1, 2, 3, "x"
                // trace as "1,2,3,x,".
                case RmiID.RequestFriendAdd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        int Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        System.String Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendAdd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendAdd_R2A_S, RmiName_RequestFriendAdd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendAdd_R2A_S; sumHint.rmiName = RmiName_RequestFriendAdd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Four values are forwarded, with the string last as Param4.
                        bool __ret = RequestFriendAdd(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendAdd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendAdd_R2A_S; sum.rmiName = RmiName_RequestFriendAdd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendAddResult payload: int, int, byte, bool. For example, 1, 2, 0, true
                // trace as "1,2,0,True,".
                case RmiID.RequestFriendAddResult_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        bool Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendAddResult);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendAddResult_R2A_S, RmiName_RequestFriendAddResult, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendAddResult_R2A_S; sumHint.rmiName = RmiName_RequestFriendAddResult; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Param4 is the decoded bool. The handler's own result is a separate bool
                        // that only controls the warning.
                        bool __ret = RequestFriendAddResult(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendAddResult);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendAddResult_R2A_S; sum.rmiName = RmiName_RequestFriendAddResult; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendDelete payload: two ints. For example, 1, 2 trace as "1,2,".
                case RmiID.RequestFriendDelete_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendDelete);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendDelete_R2A_S, RmiName_RequestFriendDelete, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendDelete_R2A_S; sumHint.rmiName = RmiName_RequestFriendDelete; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Both ints are forwarded in read order.
                        bool __ret = RequestFriendDelete(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendDelete);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendDelete_R2A_S; sum.rmiName = RmiName_RequestFriendDelete; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendSummon payload: two ints, the same shape as RequestFriendDelete.
                // For example, 3, 4 trace as "3,4,".
                case RmiID.RequestFriendSummon_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendSummon);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendSummon_R2A_S, RmiName_RequestFriendSummon, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendSummon_R2A_S; sumHint.rmiName = RmiName_RequestFriendSummon; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Dispatch here depends only on RmiID.RequestFriendSummon_R2A_S, not on
                        // the payload shape.
                        bool __ret = RequestFriendSummon(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendSummon);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendSummon_R2A_S; sum.rmiName = RmiName_RequestFriendSummon; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestFriendSendHeart payload: two ints. For example, 5, 6 trace as "5,6,".
                case RmiID.RequestFriendSendHeart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendSendHeart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendSendHeart_R2A_S, RmiName_RequestFriendSendHeart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendSendHeart_R2A_S; sumHint.rmiName = RmiName_RequestFriendSendHeart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // A false return produces the warning under
                        // RmiName_RequestFriendSendHeart.
                        bool __ret = RequestFriendSendHeart(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendSendHeart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendSendHeart_R2A_S; sum.rmiName = RmiName_RequestFriendSendHeart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestKeyPostSend payload: two ints. For example, 7, 8 trace as "7,8,".
                case RmiID.RequestKeyPostSend_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestKeyPostSend);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestKeyPostSend_R2A_S, RmiName_RequestKeyPostSend, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestKeyPostSend_R2A_S; sumHint.rmiName = RmiName_RequestKeyPostSend; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Two values are forwarded after remote and rmiContext.
                        bool __ret = RequestKeyPostSend(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestKeyPostSend);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestKeyPostSend_R2A_S; sum.rmiName = RmiName_RequestKeyPostSend; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestKeyPostResult payload: three ints. For example, 1, 2, 3 trace as
                // "1,2,3,".
                case RmiID.RequestKeyPostResult_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        int Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestKeyPostResult);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestKeyPostResult_R2A_S, RmiName_RequestKeyPostResult, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestKeyPostResult_R2A_S; sumHint.rmiName = RmiName_RequestKeyPostResult; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The three ints are forwarded as Param1 to Param3.
                        bool __ret = RequestKeyPostResult(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestKeyPostResult);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestKeyPostResult_R2A_S; sum.rmiName = RmiName_RequestKeyPostResult; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestAreaOpen payload: int, byte, short. For example, 1, 2, 300 trace as
                // "1,2,300,".
                case RmiID.RequestAreaOpen_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        // The short follows a byte here, so the offset after the byte must be
                        // exact for this read to line up.
                        short Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestAreaOpen);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestAreaOpen_R2A_S, RmiName_RequestAreaOpen, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestAreaOpen_R2A_S; sumHint.rmiName = RmiName_RequestAreaOpen; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The short arrives as Param3 and may be negative.
                        bool __ret = RequestAreaOpen(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestAreaOpen);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestAreaOpen_R2A_S; sum.rmiName = RmiName_RequestAreaOpen; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestPostBoxGetPost payload: int, byte, int, int, int. For example, 1, 0, 2,
                // 3, 4 trace as "1,0,2,3,4,".
                case RmiID.RequestPostBoxGetPost_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        int Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);
                        int Param5;
                        Nettention.Proud.Marshaler.Read(__msg, out Param5);

                        core.PostCheckReadMessage(__msg, RmiName_RequestPostBoxGetPost);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            strNotify += Param5.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestPostBoxGetPost_R2A_S, RmiName_RequestPostBoxGetPost, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestPostBoxGetPost_R2A_S; sumHint.rmiName = RmiName_RequestPostBoxGetPost; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Five values are forwarded. Only Param2 is a byte; the rest are ints.
                        bool __ret = RequestPostBoxGetPost(remote, rmiContext, Param1, Param2, Param3, Param4, Param5);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestPostBoxGetPost);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestPostBoxGetPost_R2A_S; sum.rmiName = RmiName_RequestPostBoxGetPost; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestTeamSkillLearn payload: int, byte, byte. For example, 1, 2, 3 trace as
                // "1,2,3,".
                case RmiID.RequestTeamSkillLearn_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestTeamSkillLearn);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestTeamSkillLearn_R2A_S, RmiName_RequestTeamSkillLearn, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestTeamSkillLearn_R2A_S; sumHint.rmiName = RmiName_RequestTeamSkillLearn; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // The two bytes are forwarded as Param2 and Param3.
                        bool __ret = RequestTeamSkillLearn(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTeamSkillLearn);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestTeamSkillLearn_R2A_S; sum.rmiName = RmiName_RequestTeamSkillLearn; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestUserChat payload: int, then two strings. For example, 1, "a", "b" trace
                // as "1,a,b,". A string containing a comma makes the trace harder to split back
                // into fields.
                case RmiID.RequestUserChat_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        System.String Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        System.String Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestUserChat);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestUserChat_R2A_S, RmiName_RequestUserChat, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestUserChat_R2A_S; sumHint.rmiName = RmiName_RequestUserChat; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud. PreciseCurrentTime.GetTimeMs();
                        // Both strings reach the handler exactly as decoded.
                        bool __ret = RequestUserChat(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestUserChat);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestUserChat_R2A_S; sum.rmiName = RmiName_RequestUserChat; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud. PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestDeulRank payload is a single int. The trace for 4 is "4,".
                case RmiID.RequestDeulRank_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        // The name constant is spelled RmiName_RequestDeulRank, matching the
                        // handler name RequestDeulRank.
                        core.PostCheckReadMessage(__msg, RmiName_RequestDeulRank);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestDeulRank_R2A_S, RmiName_RequestDeulRank, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestDeulRank_R2A_S; sumHint.rmiName = RmiName_RequestDeulRank; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Timing here uses PreciseCurrentTime without the extra space seen in
                        // earlier cases; both forms are the same call.
                        bool __ret = RequestDeulRank(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestDeulRank);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestDeulRank_R2A_S; sum.rmiName = RmiName_RequestDeulRank; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestDuelStageStart payload: int, byte, bool. For example, 1, 2, false trace
                // as "1,2,False,".
                case RmiID.RequestDuelStageStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        bool Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestDuelStageStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestDuelStageStart_R2A_S, RmiName_RequestDuelStageStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestDuelStageStart_R2A_S; sumHint.rmiName = RmiName_RequestDuelStageStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Three values are forwarded, with the bool as Param3.
                        bool __ret = RequestDuelStageStart(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestDuelStageStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestDuelStageStart_R2A_S; sum.rmiName = RmiName_RequestDuelStageStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestDuelStageEnd payload: int, bool. For example, 1, true trace as "1,True,".
                case RmiID.RequestDuelStageEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        bool Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestDuelStageEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestDuelStageEnd_R2A_S, RmiName_RequestDuelStageEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestDuelStageEnd_R2A_S; sumHint.rmiName = RmiName_RequestDuelStageEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The bool arrives as Param2.
                        bool __ret = RequestDuelStageEnd(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestDuelStageEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestDuelStageEnd_R2A_S; sum.rmiName = RmiName_RequestDuelStageEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestDuelRewardGet payload is one int. The trace for 9 is "9,".
                case RmiID.RequestDuelRewardGet_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        core.PostCheckReadMessage(__msg, RmiName_RequestDuelRewardGet);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestDuelRewardGet_R2A_S, RmiName_RequestDuelRewardGet, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestDuelRewardGet_R2A_S; sumHint.rmiName = RmiName_RequestDuelRewardGet; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // A single decoded value is forwarded.
                        bool __ret = RequestDuelRewardGet(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestDuelRewardGet);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestDuelRewardGet_R2A_S; sum.rmiName = RmiName_RequestDuelRewardGet; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestOtherUserInfo payload: int, int, byte. For example, 1, 2, 3 trace as
                // "1,2,3,".
                case RmiID.RequestOtherUserInfo_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestOtherUserInfo);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestOtherUserInfo_R2A_S, RmiName_RequestOtherUserInfo, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestOtherUserInfo_R2A_S; sumHint.rmiName = RmiName_RequestOtherUserInfo; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Three values are forwarded in read order.
                        bool __ret = RequestOtherUserInfo(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestOtherUserInfo);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestOtherUserInfo_R2A_S; sum.rmiName = RmiName_RequestOtherUserInfo; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestMissionReward payload: int, int, byte, int. For example, 1, 2, 3, 4 trace
                // as "1,2,3,4,".
                case RmiID.RequestMissionReward_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        int Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        byte Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);
                        int Param4;
                        Nettention.Proud.Marshaler.Read(__msg, out Param4);

                        core.PostCheckReadMessage(__msg, RmiName_RequestMissionReward);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            strNotify += Param4.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestMissionReward_R2A_S, RmiName_RequestMissionReward, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestMissionReward_R2A_S; sumHint.rmiName = RmiName_RequestMissionReward; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Four values are forwarded, with an int after the byte as Param4.
                        bool __ret = RequestMissionReward(remote, rmiContext, Param1, Param2, Param3, Param4);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMissionReward);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestMissionReward_R2A_S; sum.rmiName = RmiName_RequestMissionReward; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestPublishPayload payload is one int. The trace for 6 is "6,".
                case RmiID.RequestPublishPayload_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        core.PostCheckReadMessage(__msg, RmiName_RequestPublishPayload);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestPublishPayload_R2A_S, RmiName_RequestPublishPayload, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestPublishPayload_R2A_S; sumHint.rmiName = RmiName_RequestPublishPayload; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Only the int is forwarded alongside remote and rmiContext.
                        bool __ret = RequestPublishPayload(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestPublishPayload);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestPublishPayload_R2A_S; sum.rmiName = RmiName_RequestPublishPayload; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestVerifyMarketInApp payload: int, then an SPURCHASE_MARKET value read by
                // MysticTower.Marshaler, then a bool. The structured value sits in the middle, so
                // its reader must consume exactly what the sender wrote for the bool to line up.
                case RmiID.RequestVerifyMarketInApp_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        MysticTower.SPURCHASE_MARKET Param2;
                        // The MysticTower.Marshaler overload for SPURCHASE_MARKET is chosen by the
                        // type of Param2.
                        MysticTower.Marshaler.Read(__msg, out Param2);
                        bool Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestVerifyMarketInApp);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            // The structured value is appended through its own ToString, so the
                            // trace shows whatever that method returns.
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestVerifyMarketInApp_R2A_S, RmiName_RequestVerifyMarketInApp, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestVerifyMarketInApp_R2A_S; sumHint.rmiName = RmiName_RequestVerifyMarketInApp; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Param2 is the SPURCHASE_MARKET decoded above and Param3 is the trailing
                        // bool.
                        bool __ret = RequestVerifyMarketInApp(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestVerifyMarketInApp);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestVerifyMarketInApp_R2A_S; sum.rmiName = RmiName_RequestVerifyMarketInApp; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestVerifyStoreInApp payload: int, SPURCHASE_STORE, bool. The layout matches
                // the market case, but the middle value has a different type with its own
                // MysticTower.Marshaler overload.
                case RmiID.RequestVerifyStoreInApp_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        MysticTower.SPURCHASE_STORE Param2;
                        // Reading this with the SPURCHASE_MARKET overload instead would misparse
                        // the payload, because the overload is selected by the declared type.
                        MysticTower.Marshaler.Read(__msg, out Param2);
                        bool Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestVerifyStoreInApp);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestVerifyStoreInApp_R2A_S, RmiName_RequestVerifyStoreInApp, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestVerifyStoreInApp_R2A_S; sumHint.rmiName = RmiName_RequestVerifyStoreInApp; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The three decoded values are forwarded in read order.
                        bool __ret = RequestVerifyStoreInApp(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestVerifyStoreInApp);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestVerifyStoreInApp_R2A_S; sum.rmiName = RmiName_RequestVerifyStoreInApp; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestAttendanceReward payload is one int. The trace for 2 is "2,".
                case RmiID.RequestAttendanceReward_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);

                        core.PostCheckReadMessage(__msg, RmiName_RequestAttendanceReward);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestAttendanceReward_R2A_S, RmiName_RequestAttendanceReward, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestAttendanceReward_R2A_S; sumHint.rmiName = RmiName_RequestAttendanceReward; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // One decoded value is forwarded.
                        bool __ret = RequestAttendanceReward(remote, rmiContext, Param1);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestAttendanceReward);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestAttendanceReward_R2A_S; sum.rmiName = RmiName_RequestAttendanceReward; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }

                    break;
                // RequestTutorialUpdate payload: int, then a long, the only 64-bit parameter in
                // this stub. For example, 1, 5000000000 trace as "1,5000000000,".
                case RmiID.RequestTutorialUpdate_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        // A long is needed here because the value can exceed the int range. The
                        // read must use the long overload so the width matches the sender's.
                        long Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestTutorialUpdate);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestTutorialUpdate_R2A_S, RmiName_RequestTutorialUpdate, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestTutorialUpdate_R2A_S; sumHint.rmiName = RmiName_RequestTutorialUpdate; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The long reaches the handler as Param2 without narrowing.
                        bool __ret = RequestTutorialUpdate(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTutorialUpdate);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestTutorialUpdate_R2A_S; sum.rmiName = RmiName_RequestTutorialUpdate; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }
                    break;
                // RequestFriendBattleStart payload: int, byte, int. For example, 1, 2, 3 trace as
                // "1,2,3,".
                case RmiID.RequestFriendBattleStart_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        byte Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);
                        int Param3;
                        Nettention.Proud.Marshaler.Read(__msg, out Param3);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendBattleStart);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            strNotify += Param3.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendBattleStart_R2A_S, RmiName_RequestFriendBattleStart, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendBattleStart_R2A_S; sumHint.rmiName = RmiName_RequestFriendBattleStart; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // Three values are forwarded, with the byte in the middle.
                        bool __ret = RequestFriendBattleStart(remote, rmiContext, Param1, Param2, Param3);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendBattleStart);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendBattleStart_R2A_S; sum.rmiName = RmiName_RequestFriendBattleStart; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }
                    break;
                // RequestFriendBattleEnd payload: int, bool. For example, 1, false trace as
                // "1,False,".
                case RmiID.RequestFriendBattleEnd_R2A_S:
                    {

                        Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                        { rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
                        int Param1;
                        Nettention.Proud.Marshaler.Read(__msg, out Param1);
                        bool Param2;
                        Nettention.Proud.Marshaler.Read(__msg, out Param2);

                        core.PostCheckReadMessage(__msg, RmiName_RequestFriendBattleEnd);

                        if (enableNotifyCallFromStub)
                        {
                            string strNotify = string.Empty;
                            strNotify += Param1.ToString() + ",";
                            strNotify += Param2.ToString() + ",";
                            NotifyCallFromStub(RmiID.RequestFriendBattleEnd_R2A_S, RmiName_RequestFriendBattleEnd, strNotify);
                        }

                        if (enableStubProfiling)
                        {
                            var sumHint = new Nettention.Proud.BeforeRmiSummary();
                            sumHint.rmiID = RmiID.RequestFriendBattleEnd_R2A_S; sumHint.rmiName = RmiName_RequestFriendBattleEnd; sumHint.hostID = remote; sumHint.hostTag = hostTag;
                            this.BeforeRmiInvocation(sumHint);
                        }

                        long __begin = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
                        // The bool arrives as Param2.
                        bool __ret = RequestFriendBattleEnd(remote, rmiContext, Param1, Param2);

                        if (false == __ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestFriendBattleEnd);
                        }

                        if (enableStubProfiling)
                        {
                            var sum = new Nettention.Proud.AfterRmiSummary();
                            sum.rmiID = RmiID.RequestFriendBattleEnd_R2A_S; sum.rmiName = RmiName_RequestFriendBattleEnd; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __begin;
                            this.AfterRmiInvocation(sum);
                        }
                    }
                    break;

                // Any ID without a case lands here, including IDs that belong to other stubs.
                default:
                    // Restores the offset saved before the ID read, so the message is left exactly
                    // as it was passed in.
                    __msg.ReadOffset = __myReadOffset;
                    // False signals that this stub did not handle the message. No handler, trace
                    // or summary runs.
                    return false;
            }
            // Reached only through a matched case's break. True is returned whatever the handler
            // returned, and the read offset is left after the parameters.
            return true;

        }
    }
}
