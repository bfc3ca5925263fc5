/*
 * Round-trips every concrete protocol type through encoding and a decoder fed in two halves, then
 * checks size limits and malformed input. Fill gives every public field a distinct value from a
 * running counter and gives each list one filled element. AssertSameFields then compares decoded
 * and cloned objects field by field, requiring nested objects to be new instances. FedHeader
 * builds a decoder that holds only a type and size header, with no body, for the limit and
 * bad-type checks.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm;
using Xunit;

namespace Dravonix.Tests
{
    public class ProtocolTests
    {
        const BindingFlags Fields = BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Never reset, so values stay distinct across fields, nested objects and successive
        /// protocols within a run.
        /// </summary>
        static int n;

        // Sets every field to a value unique to it, recursing into nested objects and giving each
        // vector one filled element; strings hold a two-byte UTF-8 character.
        static void Fill(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(Fields))
            {
                n++;
                Type type = field.FieldType;
                // An int becomes -n·1000 - 7, for example -3007 when n is 3, so negative values
                // are covered. A long sets bits above 32 as well as bit 31, so a value cut to 32
                // bits would not compare equal. A byte is n % 200 + 1, which is always 1 to 200.
                if (type == typeof(int)) field.SetValue(target, -n * 1000 - 7);
                else if (type == typeof(long)) field.SetValue(target, (long)n << 40 | 0x80000000L | (long)n);
                else if (type == typeof(byte)) field.SetValue(target, (byte)(n % 200 + 1));
                else if (type == typeof(string)) field.SetValue(target, "s" + n + "\u00e9");
                else if (type == typeof(Octets)) field.SetValue(target, new Octets(new byte[] { (byte)n, 0, 255 }));
                else if (type == typeof(IntVector)) ((IntVector)field.GetValue(target)).Add(n);
                else if (field.GetValue(target) is IList list)
                {
                    // The list's element type is created, filled by the same rules, and added as
                    // its one element.
                    object item = Activator.CreateInstance(type.GetGenericArguments()[0]);
                    Fill(item);
                    list.Add(item);
                }
                else Fill(field.GetValue(target));
            }
        }

        static void AssertSameFields(object expected, object actual)
        {
            Assert.Equal(expected.GetType(), actual.GetType());
            // Octets are compared by their bytes, not by reference.
            if (expected is Octets octets) Assert.Equal(octets.GetBytes(), ((Octets)actual).GetBytes());
            else if (expected is IList list)
            {
                Assert.Equal(list.Count, ((IList)actual).Count);
                for (int i = 0; i < list.Count; i++) AssertSameFields(list[i], ((IList)actual)[i]);
            }
            else if (expected is int || expected is long || expected is byte || expected is string) Assert.Equal(expected, actual);
            else
            {
                // Nested objects must be different instances, so neither decoding nor Clone may
                // share references with the sent object.
                Assert.NotSame(expected, actual);
                foreach (FieldInfo field in expected.GetType().GetFields(Fields))
                {
                    AssertSameFields(field.GetValue(expected), field.GetValue(actual));
                }
            }
        }

        [Fact]
        public void EveryProtocolSurvivesEncodeAndSplitDecode()
        {
            // Tries every type id from 0 to 4095. The count check requires every concrete Protocol
            // subclass to be creatable from some id in that range.
            Protocol[] all = Enumerable.Range(0, 4096).Select(Protocol.Create).Where(p => p != null).ToArray();
            int classes = typeof(Protocol).Assembly.GetTypes().Count(t => t.IsSubclassOf(typeof(Protocol)) && !t.IsAbstract);
            Assert.Equal(classes, all.Length);
            foreach (Protocol sent in all)
            {
                Fill(sent);
                byte[] frame = Protocol.Encode(sent);
                var decoder = new ProtocolDecoder();
                decoder.Feed(frame, 0, frame.Length / 2);
                // Half a frame must give no protocol; only after the rest is fed does one come
                // out, and no second one follows.
                Assert.Null(decoder.Next());
                decoder.Feed(frame, frame.Length / 2, frame.Length - frame.Length / 2);
                Protocol received = decoder.Next();
                Assert.Null(decoder.Next());
                AssertSameFields(sent, received);
                // Clone must copy deeply by the same field-by-field rules.
                AssertSameFields(sent, sent.Clone());
            }
        }

        [Fact]
        public void SizeLimitsHoldOnBothSides()
        {
            var key = new KeyExchange { key = new Octets(new byte[40]) };
            // A 40-byte key is over what KeyExchange allows, so encoding throws instead of
            // producing a frame.
            Assert.Throws<ProtocolException>(() => Protocol.Encode(key));

            // Limits of 1280 and 40960 take sizes of two and four bytes.
            foreach (Protocol p in new Protocol[] { new ServerNotify(), new MuchAward_Re() })
            {
                // A header announcing exactly MaxSize just waits for its body, while MaxSize + 1
                // is refused from the header alone.
                Assert.Null(FedHeader(p.Type, p.MaxSize).Next());
                ProtocolDecoder over = FedHeader(p.Type, p.MaxSize + 1);
                Assert.Throws<ProtocolException>(() => over.Next());
            }
        }

        static ProtocolDecoder FedHeader(int type, int size)
        {
            // Writes the type and size as compact uint32 values, with no body after them.
            byte[] header = new OctetsStream().marshal_compact_uint32((uint)type).marshal_compact_uint32((uint)size).ToArray();
            var decoder = new ProtocolDecoder();
            decoder.Feed(header, 0, header.Length);
            return decoder;
        }

        [Fact]
        public void BadInputIsRefused()
        {
            var login = new Login_Re();
            Fill(login);
            byte[] payload = login.marshal(new OctetsStream()).ToArray();
            // Every strict prefix, from 0 bytes up to one byte short of the full payload, must
            // make unmarshal throw.
            for (int size = 0; size < payload.Length; size++)
            {
                var os = new OctetsStream(payload.Take(size).ToArray());
                Assert.Throws<MarshalException>(() => new Login_Re().unmarshal(os));
            }

            Assert.Null(Protocol.Create(9999));
            // An unknown type is refused as soon as its header is read, even with a size of 0.
            Assert.Throws<ProtocolException>(() => FedHeader(9999, 0).Next());

            // KeepAlive reads a long, so a nine byte payload leaves one byte over.
            ProtocolDecoder overlong = FedHeader(KeepAlive.PROTOCOL_TYPE, 9);
            // Nine zero bytes fill the announced size, so the refusal comes from the unread byte,
            // not from missing data.
            overlong.Feed(new byte[9], 0, 9);
            Assert.Throws<ProtocolException>(() => overlong.Next());
        }
    }
}
