/*
 * Receipt and app catalogue tests, run with the receipts entry present. Before each test runs, the
 * constructor writes a small picture file, signs in and hands its path to the host. Receipts are
 * added from the camera and the gallery, kept in the local store across leaving the screen,
 * removed, and uploaded to the backend.
 */
using System;
using System.IO;
using System.Linq;
using DravaLio.Core.ViewModels;
using DravaLio.Tests.Core;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    [Collection("Mvx")]
    public class ReceiptsTests : EndToEnd
    {
        // A tiny picture in the fresh personal folder: a PNG header and one byte.
        private readonly byte[] picture = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x41 };

        /// <summary>
        /// The base constructor has already prepared the app and started the host, so the personal
        /// folder exists when the file is written.
        /// </summary>
        public ReceiptsTests(AppUnderTest app) : base(app)
        {
            var file = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "receipt.png");
            File.WriteAllBytes(file, picture);
            SignIn();
            Do("picture " + file);
        }

        /// <summary>
        /// Looked up each time, so it is null when another screen is shown and a new instance after
        /// coming back.
        /// </summary>
        private SubmitReceiptsViewModel Receipts => Shown<SubmitReceiptsViewModel>();

        private void AddFromCameraAndGallery()
        {
            Do("run CameraSelectedCommand");
            Do("run AddReceiptsCommand");
            Do("run GallerySelectedCommand");
            Do("run AddReceiptsCommand");
        }

        /// <summary>
        /// Index 0 is home and index 2 is receipts, so the receipts view model is dropped and then
        /// made again.
        /// </summary>
        private void LeaveAndComeBack()
        {
            Do("run SelectedMenuOptionCommand FlyoutMenu#0");
            Assert.Null(Receipts);
            Do("run SelectedMenuOptionCommand FlyoutMenu#2");
        }

        [Fact]
        public void ReceiptsAddedFromCameraAndGalleryAreKeptRemovedAndUploaded()
        {
            // The backend is shared by this class's tests, so only receipts sent after this count
            // are compared.
            var sent = App.Server.Backend.Receipts.Count;
            Do("run SelectedMenuOptionCommand FlyoutMenu#2");
            Assert.Empty(Receipts.SelectedImages);
            AddFromCameraAndGallery();
            // Line [1] is the second receipt, and its 9 bytes match the length of the picture
            // array.
            Assert.Contains("[1] 9 bytes", Screen);
            Assert.False(Receipts.IsReceiptsInstructionPanelVisible);

            // Stored across leaving the screen: a new view model reads them from the local store.
            var before = Receipts;
            LeaveAndComeBack();
            Assert.NotSame(before, Receipts);
            Assert.Equal(2, Receipts.SelectedImages.Count);

            Do("run RemoveImagesCommand");
            Assert.True(Receipts.IsReceiptsInstructionPanelVisible);
            LeaveAndComeBack();
            Assert.Empty(Receipts.SelectedImages);

            AddFromCameraAndGallery();
            Do("run UploadCommand");
            Assert.Empty(Receipts.SelectedImages);
            // Both uploads match the picture byte for byte, and the local list is empty after the
            // upload.
            Assert.Equal(new[] { picture, picture }, App.Server.Backend.Receipts.Skip(sent));
            LeaveAndComeBack();
            Assert.Empty(Receipts.SelectedImages);
        }

        [Fact]
        public void AppCatalogueListsThePlayAppsAndATapOpensTheStore()
        {
            // With receipts shown, index 4 is the app catalogue and Contact moves to 5.
            Do("run SelectedMenuOptionCommand FlyoutMenu#4");
            Assert.Contains("[2] AppCatalogTitle=Travel", Screen);
            // Content#1 is the second app, which opens its store page through a VIEW intent.
            Do("run AppSelectedCommand Content#1");
            Assert.Contains(">> android.intent.action.VIEW market://details?id=com.example.expenses", Screen);
        }
    }
}
