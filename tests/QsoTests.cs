/*
 * Checks that QSO splits a pipe-separated server line into its fields by position and that its
 * text identity joins callsign, band and date.
 */
using System;
using Xunit;

namespace BriveTo.Tests
{
    public class QsoTests
    {
        [Fact]
        public void FieldsFollowTheServerOrder()
        {
            // The eleventh field is ignored.
            QSO qso = new QSO("0135.00N/10400.00E|msg|FT8|JA1TST|7.074|40m|20261212|1205|Tokyo|Japan|extra");
            Assert.Equal(new[] { "0135.00N/10400.00E", "msg", "FT8", "JA1TST", "7.074", "40m", "20261212", "1205", "Tokyo", "Japan" },
                new[] { qso.APRSCQCoor, qso.APRSmsg, qso.cmode, qso.ccall, qso.cfreq, qso.cband, qso.cqso_date, qso.ctime_on, qso.cqrzstate, qso.cqrzcountry });
        }

        [Fact]
        public void IdentityIsCallsignBandAndDate()
        {
            QSO first = new QSO("c|one|FT8|JA1TST|7.074|40m|20261212|1205|s|n");
            QSO again = new QSO("NOQRZ|two|FT4|JA1TST|7.047|40m|20261212|2300|s2|n2");
            QSO otherBand = new QSO("c|one|FT8|JA1TST|14.074|20m|20261212|1205|s|n");
            Assert.Equal("JA1TST40m20261212", first.ToString());
            // Different coordinates, mode, frequency and time still give the same identity.
            Assert.Equal(first.ToString(), again.ToString());
            Assert.NotEqual(first.ToString(), otherBand.ToString());
        }

        [Fact]
        public void TooFewFieldsThrow()
        {
            // Nine fields are too few: at least ten are needed.
            Assert.Throws<IndexOutOfRangeException>(() => new QSO("c|m|FT8|X|7.074|40m|d|t|s"));
        }
    }
}
