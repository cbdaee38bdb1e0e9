/*
 * Checks that update-server JSON replies read into SoftwareResponseModel through the
 * DeserializeObject string extension, that JsonHelper.SerializeObject output reads back unchanged,
 * and that CancelCommand raises OnClose with false.
 */
using Xunit;
using ZENROLOR.Updater;
using ZENROLOR.Updater.Models;
using ZENROLOR.Updater.ViewModels;

namespace Welnofen.Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void CheckReadsASuccessReply()
        {
            // The result is cast with as, so a reply of another type would give null here rather
            // than an exception.
            var reply = "{\"IsSuccess\":true,\"LastVersion\":\"2.1.0\",\"DownloadUrl\":\"http://localhost/app.zip\",\"Message\":null}"
                .DeserializeObject<SoftwareResponseModel>() as SoftwareResponseModel;

            Assert.True(reply.IsSuccess);
            Assert.Equal("2.1.0", reply.LastVersion);
            Assert.Equal("http://localhost/app.zip", reply.DownloadUrl);
        }

        [Fact]
        public void CheckReadsAFailureReply()
        {
            // The reply has no DownloadUrl key, so that property keeps its default of null.
            var reply = "{\"IsSuccess\":false,\"LastVersion\":\"2.0.0\",\"Message\":\"You have the last version\"}"
                .DeserializeObject<SoftwareResponseModel>() as SoftwareResponseModel;

            Assert.False(reply.IsSuccess);
            Assert.Null(reply.DownloadUrl);
            Assert.Equal("You have the last version", reply.Message);
        }

        [Fact]
        public void SerializedReplyReadsBack()
        {
            var sent = new SoftwareResponseModel { IsSuccess = true, LastVersion = "3.0", DownloadUrl = "http://localhost/a.zip", Message = "ok" };

            // The round trip only passes if the serializer and deserializer agree on property
            // names.
            var read = JsonHelper.SerializeObject(sent).DeserializeObject<SoftwareResponseModel>() as SoftwareResponseModel;

            Assert.Equal(sent.LastVersion, read.LastVersion);
            Assert.Equal(sent.DownloadUrl, read.DownloadUrl);
            Assert.Equal(sent.Message, read.Message);
            Assert.True(read.IsSuccess);
        }

        [Fact]
        public void CancelRaisesOnCloseWithFalse()
        {
            var viewModel = new MainWindowViewModel();
            // Nullable so the assert can tell a false result apart from OnClose never firing.
            bool? closed = null;
            viewModel.OnClose += result => closed = result;

            viewModel.CancelCommand.Execute(null);

            Assert.False(closed);
        }
    }
}
