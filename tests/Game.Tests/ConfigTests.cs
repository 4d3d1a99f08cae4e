using System.Collections;
using System.Collections.Generic;
using SgJson;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SinglePlayAnswerParsesIntoNestedListAndKeepsBestStars()
        {
            Hashtable answer = RuntimeJSON.jsonDecode(
                "{\"code\":0,\"mCurrentStage\":\"s2\",\"mCurrentEnergy\":12.0," +
                "\"challenge_data\":[{\"id\":\"c1\",\"star\":2},{\"id\":\"c2\",\"star\":1}]}") as Hashtable;

            SinglePlayData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<SinglePlayData>(answer);

            Assert.Equal("s2", data.mCurrentStage);
            Assert.Equal(12, data.mCurrentEnergy);
            Assert.Equal(2, data.challenge_data.Count);
            Assert.Equal("c1", data.challenge_data[0].challenge_id);
            Assert.Equal(1, data.UpdateSingleStart("c1", 3));
            Assert.Null(data.level_data);
        }

        [Fact]
        public void ConfigTableRowsParseIntoAvatarConf()
        {
            ArrayList rows = RuntimeJSON.jsonDecode(
                "[{\"id\":203,\"name\":\"Archer\",\"uiYOffset\":1.25,\"barrackType\":1,\"housingSpace\":\"2\"," +
                "\"favoriteTarget\":\"FTT_Defense\",\"upgradeData\":[{\"laboratoryLevel\":1,\"attackValue\":20,\"movementSpeed\":2.5}]}]") as ArrayList;

            List<Conf.AvatarConf> confs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<Conf.AvatarConf>>(rows);

            Conf.AvatarConf archer = confs[0];
            Assert.Equal(WOEObjectID.AID_Archer, archer.id);
            Assert.Equal(1.25f, (float)archer.uiYOffset);
            Assert.Equal(WOEBarrackType.BlackIron, archer.barrackType);
            Assert.Equal(2, (int)archer.housingSpace);
            Assert.Equal(FavoriteTarget.FTT_Defense, archer.favoriteTarget);
            Assert.Equal(-1, archer.throughWall);
            Assert.Equal(20, (int)archer.upgradeData[0].attackValue);
            Assert.Equal(2.5f, (float)archer.upgradeData[0].movementSpeed);
        }

        [Fact]
        public void GatewayAnswerFillsConfigAndCopiesOnlyGivenFields()
        {
            Hashtable answer = RuntimeJSON.jsonDecode("{\"code\":\"0\",\"languages\":\"EN;TR\",\"snsUrl\":\"x\"}") as Hashtable;

            Conf.GatewayConfig cf = JsonDataReflector.Instance.getCustomObjectFromJsonData<Conf.GatewayConfig>(answer);
            Assert.Equal(0, cf.code);
            Assert.Equal("EN;TR", cf.languages);

            Conf.GatewayConfig kept = new Conf.GatewayConfig { code = 5, languages = "CN" };
            JsonDataReflector.Instance.CopySameFieldsFromHastable(kept, RuntimeJSON.jsonDecode("{\"code\":7}") as Hashtable);
            Assert.Equal(7, kept.code);
            Assert.Equal("CN", kept.languages);
        }

        [Fact]
        public void ObjectWrittenWithServerNamesReadsBackTheSame()
        {
            SinglePlayData src = new SinglePlayData { mCurrentStage = "a \"b\"\n", mMaxEnergy = -3 };
            src.challenge_data = new List<SingleChallengeData> { new SingleChallengeData { challenge_id = "c9", star = 3 } };

            string text = RuntimeJSON.jsonEncode(JsonDataReflector.Instance.getJsonDataFromObject(src));
            Assert.Contains("\"id\":\"c9\"", text);

            SinglePlayData back = JsonDataReflector.Instance.getCustomObjectFromJsonData<SinglePlayData>(RuntimeJSON.jsonDecode(text) as Hashtable);
            Assert.Equal(src.mCurrentStage, back.mCurrentStage);
            Assert.Equal(-3, back.mMaxEnergy);
            Assert.Equal(3, back.challenge_data[0].star);
        }

        [Fact]
        public void MalformedTextDecodesToNullAndABadValueLeavesItsFieldAndIsReported()
        {
            Assert.Null(RuntimeJSON.jsonDecode("{\"code\":0,"));
            Assert.Null(RuntimeJSON.jsonDecode("[1,2] x"));
            Assert.Null(JsonDataReflector.Instance.getCustomObjectFromJsonData<SinglePlayData>(null));

            List<string> reports = new List<string>();
            JsonDataReflector.ExceptionListener listener = (log, stack) => reports.Add(log);
            JsonDataReflector.Instance.AddExceptionListener(listener);
            try
            {
                Hashtable answer = RuntimeJSON.jsonDecode("{\"mMaxEnergy\":\"lots\",\"mCurrentEnergy\":4}") as Hashtable;
                SinglePlayData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<SinglePlayData>(answer);
                Assert.Equal(0, data.mMaxEnergy);
                Assert.Equal(4, data.mCurrentEnergy);
                Assert.Null(data.mCurrentStage);
            }
            finally
            {
                JsonDataReflector.Instance.RemoveExceptionListener(listener);
            }
            Assert.Single(reports);
            Assert.Contains("mMaxEnergy", reports[0]);
        }

        [Fact]
        public void CryptoVarsRoundTripThroughTheirMasks()
        {
            CryptoIntVar i = -7;
            i++;
            i += 10;
            Assert.Equal(4, (int)i);
            Assert.Equal(0, (int)new CryptoIntVar());
            Assert.Equal(12, (int)(CryptoIntVar)(CryptoIntDefined)12);

            CryptoFloatVar v = 1.567f;
            v = v + 3;
            Assert.Equal(4.567f, (float)v);
            Assert.Equal("0", new CryptoFloatVar().ToString());
            Assert.Equal(2.5f, (float)(CryptoFloatVar)(CryptoFloatDefined)2.5f);
        }
    }
}
