/*
 * Tests how Variable parses entered IEC literals into its stored Value and formats them back as
 * DisplayValue. It also tests how STExpressionResolver computes addresses and types of members and
 * array elements from a project's dcp file. Finally it tests how DebugInfoUtils reads instruction
 * descriptions from a VM specification and derives automatic variables from listing lines. Test
 * files come from the data folder beside the test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CPDev.STComp05;
using CPSim.Class;
using CPSim.Classes;
using Xunit;

namespace CPSim.Tests
{
    public class STComp05Tests
    {
        private static string Data(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", file);
        }

        // What is entered is stored packed and shown back; the shown text parses to the same value.
        [Theory]
        [InlineData("SINT", "16#7F", "127")]
        [InlineData("DINT", "-1_000", "-1000")]
        [InlineData("UINT", "2#1010", "10")]
        [InlineData("REAL", "1.5E3", "1500")]
        [InlineData("TIME", "T#1m1s500ms", "61500")]
        [InlineData("DATE", "D#2024-02-29", "2024-02-29")]
        [InlineData("TIME_OF_DAY", "TOD#12:30:45", "12:30:45")]
        [InlineData("DATE_AND_TIME", "DT#2024-02-29-12:30:45", "2024-02-29 12:30:45")]
        public void Parse_RoundTripsLiterals(string type, string entered, string shown)
        {
            Variable v = new Variable("v", type, 0);
            v.DisplayValue = entered;
            // The shown text is the plain or canonical form; for example, 16#7F shows as 127 and
            // T#1m1s500ms as 61500 ms.
            Assert.Equal(shown, v.DisplayValue);
            string stored = v.Value;
            // Entering the shown text again must give back the same stored value.
            v.DisplayValue = shown;
            Assert.Equal(stored, v.Value);
        }

        [Theory]
        [InlineData("SINT", "16#GG")]
        [InlineData("DINT", "1__0")]
        [InlineData("REAL", "1.2.3")]
        [InlineData("TIME", "T#1x")]
        [InlineData("DATE", "2023-02-29")]
        [InlineData("TIME_OF_DAY", "24:00:00")]
        [InlineData("DATE_AND_TIME", "2024-02-29")]
        public void Parse_BadTextKeepsValue(string type, string entered)
        {
            // Each entry is invalid for its type: a bad hex digit, a doubled underscore, two
            // decimal points, an unknown time unit, 29 February of a non-leap year, an hour of 24,
            // and a date without a time.
            Variable v = new Variable("v", type, 0);
            v.Value = "7";
            // Rejected text must leave the stored 7 untouched.
            v.DisplayValue = entered;
            Assert.Equal("7", v.Value);
        }

        [Fact]
        public void Resolver_GivesAddressesOfMembersAndElements()
        {
            STExpressionResolver r = STExpressionResolver.Create(Data("demo.dcp"));
            // s is at 0x18, its arr member is 2 bytes in, and element 2 of INT adds 4 bytes,
            // giving 0x1E.
            Assert.Equal(0x18u + 2 + 2 * 2, r.GetExpressionAddress("s.arr[2]"));
            Assert.Equal(0x20u + 3 * 2, r.GetExpressionAddress("arr[3]"));
            // The element lies (1 * 5 + 3) = 8 INT elements after 0x2A, at 0x3A, the same address
            // the main window reports for m[2,3].
            Assert.Equal(0x2Au + (1 * 5 + 3) * 2, r.GetExpressionAddress("m[2,3]"));
            Assert.Equal(0x48u + 4 + 2, r.GetExpressionAddress("SA[1].y"));
            Assert.Equal("INT", r.GetExpressionType("m[1,0]"));
            // Unknown names, an index out of range, an unclosed bracket and a variable used as
            // index must all raise exactly Exception, since Assert.Throws matches the type
            // exactly.
            Assert.Throws<Exception>(() => r.GetExpressionAddress("nosuch"));
            Assert.Throws<Exception>(() => r.GetExpressionAddress("arr[5]"));
            Assert.Throws<Exception>(() => r.GetExpressionAddress("arr[2"));
            Assert.Throws<Exception>(() => r.GetExpressionAddress("arr[in2]"));
        }

        // A missing VM specification, or a file that is no specification, gives no resolver.
        [Fact]
        public void Resolver_NeedsAVMSpecification()
        {
            string dcp = Path.GetTempFileName();
            foreach (string spec in new[] { Data("missing.xml"), Data("demo.dcp") })
            {
                // A minimal dcp whose VM specification path points first at a missing file and
                // then at a dcp file instead of a specification.
                File.WriteAllText(dcp, "<CPDEV><TARGET><VMACH><FILE_LOC>" + spec + "</FILE_LOC></VMACH></TARGET></CPDEV>");
                Assert.Null(STExpressionResolver.Create(dcp));
            }
            File.Delete(dcp);
        }

        [Fact]
        public void DebugInfo_DescribesCodesAndBuildsAutos()
        {
            DebugInfoUtils u = new DebugInfoUtils();
            STFunction f;
            bool multi;
            Assert.Equal(string.Empty, u.LoadLCFFunctions(Data("demo_vm.xml")));
            // Parameters follow their "no", not the order in the file.
            Assert.Equal("ADD(A:INT, B:INT, ...):INT - \r\nAdds INT values", u.GetCommandInfo("0A03", null, out f, out multi));
            Assert.StartsWith("NOT(IN:BOOL):BOOL", u.GetCommandInfo("0C01", null, out f, out multi));
            Assert.StartsWith("JMP(dest:WORD) - ", u.GetCommandInfo("1C00", null, out f, out multi));
            // The procedure with a bad argument number was not registered.
            Assert.Equal("1D00 - instruction code not found", u.GetCommandInfo("1D00", null, out f, out multi));

            // One listing line at address 0x10: ADD with operands 0000, 0200 and 0000, read low
            // byte first as addresses 0, 2 and 0. These name in2 and in12, and in2 is listed once
            // although it appears twice.
            u.ProcessAutoVariables(new List<string> { "0010 | 0A03 0000 0200 0000 | ADD in2, in12, in2" }, 0x10, 0);
            Assert.Equal(new[] { "in2@0:INT", "in12@2:INT" }, u.autolist.Select(e => e.VarLName + "@" + e.AddrInDev + ":" + e.VarDispType));
        }
    }
}
