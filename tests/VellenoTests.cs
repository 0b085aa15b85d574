/*
 * Checks in xUnit that the protocol request models serialise to the JSON keys the server expects,
 * that reply models deserialise, and how the quantity formatter and the string helpers behave.
 * Each test builds its own objects and shares no state with the others.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VELLENO.Lib.TcpCom;
using VELLENO.OBNELIOLib.Models;
using Xunit;

namespace Tests
{
    public class VellenoTests
    {
        [Fact]
        public void RequestSerialisesToProtocolJson()
        {
            var json = JObject.Parse(JsonConvert.SerializeObject(new LoginModelRequest { UserName = "u", Token = "t" }));
            Assert.Equal("u", (string)json["username"]);
            Assert.Equal("t", (string)json["token"]);
            // An unset IdUser must be left out of the login JSON, not written as an empty key.
            Assert.False(json.ContainsKey("idUser"));
            Assert.Equal((int)EN_MSGTYPE.LOGIN, (int)json["ACTION_REQ_CODE"]);

            json = JObject.Parse(JsonConvert.SerializeObject(new ParameterModelRequest(7) { IdUser = "9" }));
            Assert.Equal("9", (string)json["idUser"]);
            // The constructor argument goes to "IDUser" and the IdUser property to "idUser", so
            // both keys exist and differ only by case.
            Assert.Equal(7, (int)json["IDUser"]);
            Assert.Equal(64, (int)json["ACTION_REQ_CODE"]);

            json = JObject.Parse(JsonConvert.SerializeObject(new NewDocModelRequest("12", 20261213, EN_TYPES_DOC_ALL.IN_CHECKIN, 5, new List<QtaLottoModel>())));
            Assert.Equal("12", (string)json["numDocumento"]);
            Assert.Equal((int)EN_MSGTYPE.NEWDOCLOT, (int)json["ACTION_REQ_CODE"]);
        }

        [Fact]
        public void ReplyParses()
        {
            var reply = JsonConvert.DeserializeObject<DocModelResponse>(
                "{\"success\":true,\"message\":\"ok\",\"Doc\":{},\"Movs\":[{},{}],\"SpecialProductNDep\":[{}]}");
            Assert.True(reply.Success);
            Assert.Equal("ok", reply.Message);
            Assert.NotNull(reply.Doc);
            Assert.Equal(2, reply.MovList.Count);
            Assert.Single(reply.SpecialProductListN);
            // SpecialProductNDep fills SpecialProductListN, while SpecialProductList stays null
            // when its own key is missing.
            Assert.Null(reply.SpecialProductList);

            var products = JsonConvert.DeserializeObject<ListProductsModelResponse>("{\"ProductList\":[{\"PezziCollo\":12,\"TYPE\":1}]}");
            Assert.Equal(12, products.ProductList[0].PezziCollo);
            // The number 1 under TYPE must read back as EN_PRD_TYPE.IMB.
            Assert.Equal(EN_PRD_TYPE.IMB, products.ProductList[0].TYPE);
        }

        /// <summary>
        /// With 12 per box, 27 becomes 2 boxes and 3 pieces, since 2 × 12 = 24 leaves 3. A null or
        /// 0 box size gives the whole count in "cl", COSTO gives minutes, IMB gives "imb", and zero
        /// gives an empty string.
        /// </summary>
        [Theory]
        [InlineData(12, EN_PRD_TYPE.PRDGEN, 27, "2cl  + 3pz ")]
        [InlineData(12, EN_PRD_TYPE.PRDGEN, 24, "2cl ")]
        [InlineData(12, EN_PRD_TYPE.PRDGEN, 5, "5pz ")]
        [InlineData(12, EN_PRD_TYPE.PRDGEN, 0, "")]
        [InlineData(12, EN_PRD_TYPE.COSTO, 27, "27 min")]
        [InlineData(12, EN_PRD_TYPE.IMB, 27, "27 imb")]
        [InlineData(12, EN_PRD_TYPE.IMB, 0, "")]
        [InlineData(null, EN_PRD_TYPE.PRDGEN, 5, "5cl ")]
        [InlineData(0, EN_PRD_TYPE.PRDGEN, 5, "5cl ")]
        public void QuantityText(int? pezziCollo, EN_PRD_TYPE type, int pezzi, string expected)
        {
            Assert.Equal(expected, new ProdottoModel { PezziCollo = pezziCollo, TYPE = type }.GetQtaOutput(pezzi));
        }

        [Fact]
        public void NumericChecks()
        {
            Assert.True("42".IsNumeric());
            Assert.False("4a".IsNumeric());
            Assert.False(((string)null).IsNumeric());
            // A comma as decimal separator must count as a valid float.
            Assert.True("1,5".IsFloat());
            Assert.False("abc".IsFloat());
            Assert.False(((string)null).IsFloat());
        }

        [Fact]
        public void ToEnumMatchesMemberNames()
        {
            // Surrounding spaces are trimmed, but lowercase and numeric text fall back to the
            // default, as does null. A non-enum default comes back unchanged.
            Assert.Equal(EN_MSGTYPE.LOGIN, " LOGIN ".ToEnum(EN_MSGTYPE.NONE));
            Assert.Equal(EN_MSGTYPE.NONE, "login".ToEnum(EN_MSGTYPE.NONE));
            Assert.Equal(EN_MSGTYPE.NONE, "4".ToEnum(EN_MSGTYPE.NONE));
            Assert.Equal(EN_MSGTYPE.CLOSE, ((object)null).ToEnum(EN_MSGTYPE.CLOSE));
            Assert.Equal("x", "LOGIN".ToEnum("x"));
        }
    }
}
