/*
 * Drives the app end to end with xUnit facts. Each fact opens one or more fresh AppRun instances
 * and feeds host commands as a user would. It then matches the text the host prints (activity:,
 * toast:, dialog: and browser: lines, and `screen` rows) and, where it matters, the service's
 * state through run.Club or the local store through merchantRepository. Each AppRun deletes the
 * local database and starts its own service, so facts share no data, while commands within one run
 * build on each other in order. Failure paths are reached by stopping run.Server or sending
 * `network off`.
 */
using System.IO;
using System.Linq;
using DataAccess;
using Xunit;

namespace VeldaRia.Tests
{
    /// <summary>Each job run from the start, through the Android host stand-in, as a user would.</summary>
    public class JobTests
    {
        /// <summary>
        /// Toast expected whenever the host's network is switched off before the app contacts the
        /// service.
        /// </summary>
        const string Offline = "toast: دسترسی به اینترنت وجود ندارد";
        /// <summary>
        /// The card number as the app shows it after padding: the 12 digits 123456789012, typed or
        /// scanned, get four leading zeros to reach 16.
        /// </summary>
        const string Card = "0000123456789012";

        /// <summary>
        /// Three separate runs: a normal start reaches login; with the network off the app shows
        /// the offline toast and closes; with the service stopped first, the failed call gives the
        /// error toast and the app also closes.
        /// </summary>
        [Fact]
        public void Start_opens_login_when_online_and_closes_when_offline()
        {
            using (var run = new AppRun())
                Assert.Contains("activity: login", run.Start());
            using (var run = new AppRun())
            {
                run.Do("network off");
                var shown = run.Start();
                Assert.Contains(Offline, shown);
                Assert.EndsWith("closed\n", shown);
                Assert.DoesNotContain("activity: login", shown);
            }
            using (var run = new AppRun())
            {
                // Closing the listener makes the app's first request fail to connect at all,
                // rather than get a SOAP fault back.
                run.Server.Stop();
                var shown = run.Start();
                Assert.Contains("toast: خطا", shown);
                Assert.EndsWith("closed\n", shown);
            }
        }

        [Fact]
        public void Update_is_offered_declined_installed_and_forced_and_a_foreign_signature_is_refused()
        {
            using (var run = new AppRun(appVersion: "1.0.2.0"))
            {
                Assert.Contains("[بروز رسانی] [خیر]", run.Start());
                Assert.Contains("activity: login", run.Do("dialog negative"));
            }
            using (var run = new AppRun(appVersion: "1.0.2.0"))
            {
                // The apk's certificate text matches what AppRun gives the host as
                // SigningCertificate, so the download is accepted and handed to the installer from
                // the download folder.
                run.Apk("com.veldaria.merchant", "release certificate");
                run.Start();
                var shown = run.Do("dialog positive");
                Assert.Contains("notification: بروز رسانی برنامه کامل شد: برای نصب کلیک کنید", shown);
                Assert.Contains("install: " + run.Host.ExternalStorage + "/download/veldaria.apk", shown);
            }
            // The -force name makes the update mandatory, and a certificate unlike the host's
            // makes the app refuse the file: no install, and no apk in the download folder.
            using (var run = new AppRun(appName: "VeldaRia-force", appVersion: "1.0.2.0"))
            {
                run.Apk("com.veldaria.merchant", "another certificate");
                var shown = run.Start();
                Assert.Contains("toast: نیاز به ورژن جدید ، بروز رسانی ضروری است", shown);
                Assert.Contains("toast: فایل بروز رسانی معتبر نیست", shown);
                Assert.DoesNotContain("install:", shown);
                Assert.False(File.Exists(run.Host.ExternalStorage + "/download/veldaria.apk"));
            }
            using (var run = new AppRun(appVersion: "1.0.2.0"))
            {
                run.Start();
                // The service stops after the update dialog appears, so only the download fails;
                // the app reports the error and still reaches login.
                run.Server.Stop();
                var shown = run.Do("dialog positive");
                Assert.Contains("toast: خطا", shown);
                Assert.Contains("activity: login", shown);
            }
        }

        [Fact]
        public void Login_inserts_then_updates_the_merchant_and_answers_wrong_deactive_and_offline()
        {
            using (var run = new AppRun())
            {
                // The fresh local database holds no merchant before the first login.
                Assert.Null(merchantRepository.Getmerchant(1));
                Assert.Contains("activity: dashboard", run.Login());
                Assert.Equal(run.Club.Merchants[0].Fc, merchantRepository.Getmerchant(1).fc);

                // Side menu item 3 logs out to the login screen.
                run.Do("item rightListView 3", "type txtuser shop", "type txtpass 0000");
                // Removing the wait dialog line must leave exactly the wrong-credentials toast.
                Assert.Equal("toast: نام کاربری یا رمز عبور اشتباه است\n", run.Do("click btnlogin").Replace("dialog: لطفا صبر کنید\n", ""));

                run.Do("type txtuser cafe", "type txtpass 4321");
                var shown = run.Do("click btnlogin");
                // The cafe merchant is sent to the payment page, with amount 150000, id 1002 and a
                // percent-escaped description from the seed data.
                Assert.Contains("toast: به علت بدهی به صفحه پرداخت هدایت میشوید", shown);
                Assert.Contains("browser: http://www.pay.example/RequestPageMobile.aspx?amt=150000&id=1002&desc=" + System.Uri.EscapeDataString("پرداخت توسط کافه نمونه"), shown);

                run.Do("type txtuser shop", "type txtpass 1234", "click btnlogin");
                // A repeat login updates the stored row instead of adding one, so merchant 1 stays
                // the only row.
                Assert.Single(merchantRepository.Getmerchant());
                Assert.Equal("1001", merchantRepository.Getmerchant(1).lblMerchantid);

                run.Do("network off", "item rightListView 3", "type txtuser shop", "type txtpass 1234");
                Assert.Contains(Offline, run.Do("click btnlogin"));
            }
            using (var run = new AppRun())
            {
                run.Start();
                run.Server.Stop();
                Assert.Contains("toast: خطا", run.Do("type txtuser shop", "type txtpass 1234", "click btnlogin"));
                // The failed login leaves no wait dialog open.
                Assert.DoesNotContain("dialog:", run.Do("screen"));
            }
        }

        /// <summary>
        /// Start again within one run keeps the local database, so the second start shows what the
        /// first login stored; unchecking before the next login clears it for the third.
        /// </summary>
        [Fact]
        public void Remember_me_prefills_the_next_login_only_when_checked()
        {
            using (var run = new AppRun())
            {
                run.Login(remember: true);
                run.Start();
                Assert.Equal("txtuser EditText \"shop\"", run.Field("txtuser"));
                Assert.Equal("chbremember CheckBox \"مرا به خاطر بسپار\" checked", run.Field("chbremember"));

                run.Do("click chbremember", "click btnlogin");
                run.Start();
                Assert.Equal("txtuser EditText \"\"", run.Field("txtuser"));
                Assert.Equal("txtpass EditText \"\"", run.Field("txtpass"));
            }
        }

        [Fact]
        public void Dashboard_shows_the_stored_merchant()
        {
            using (var run = new AppRun())
            {
                run.Login();
                Assert.Equal("lblMerchantid TextView \"1001\"", run.Field("lblMerchantid"));
                Assert.Equal("lblMerchantName TextView \"فروشگاه نمونه\"", run.Field("lblMerchantName"));
                Assert.Equal("lblPoint TextView \"1\"", run.Field("lblPoint"));
                Assert.Equal("lblRial TextView \"10,000\"", run.Field("lblRial"));
            }
        }

        [Fact]
        public void Card_lookup_by_typed_number_pads_it_and_shows_the_customer_or_the_services_message()
        {
            using (var run = new AppRun())
            {
                run.Login();
                // The lookup pads the 12 typed digits to 16 and writes the padded number back into
                // the field.
                run.Do("type txtCardNum 123456789012", "click btnRead");
                Assert.Equal("txtCardNum EditText \"" + Card + "\"", run.Field("txtCardNum"));
                Assert.Equal("lblName TextView \"علی رضایی\"", run.Field("lblName"));
                Assert.Equal("lblCardactived TextView \"فعال\"", run.Field("lblCardactived"));
                Assert.Equal("lblsecpass TextView \"4821\"", run.Field("lblsecpass"));

                // A number with no card gives the not-found toast.
                Assert.Contains("toast: کارت یافت نشد", run.Do("type txtCardNum 42", "click btnRead"));
            }
        }

        [Fact]
        public void Card_lookup_by_scanning_decodes_the_cameras_image()
        {
            using (var run = new AppRun())
            {
                run.Login();
                run.Do("camera " + AppRun.Barcode("123456789012"), "click btnReadBarcode");
                Assert.Equal("txtCardNum EditText \"" + Card + "\"", run.Field("txtCardNum"));
                Assert.Equal("lblmob TextView \"09121111111\"", run.Field("lblmob"));
            }
        }

        /// <summary>
        /// With amount and card empty, a prompt dialog appears. When both are filled, the
        /// confirmation shows 250,000 with separators. Confirming leaves 25 credit, a count of 1
        /// and a paid total of 250000 on the service for merchant 1001 and this card.
        /// </summary>
        [Fact]
        public void Buy_asks_for_amount_and_card_then_confirms_and_adds_credit()
        {
            using (var run = new AppRun())
            {
                run.Login();
                Assert.Contains("dialog: مبلغ و شماره کارت را پر نمایید [تایید]", run.Do("click btnBuy"));

                run.Do("dialog negative", "type txtCardNum 123456789012", "type txtAmount 250000");
                Assert.Contains("dialog: مبلغ : 250,000 تومان خرید ثبت شود؟ [بله] [بازگشت]", run.Do("click btnBuy"));
                Assert.Contains("dialog: خرید انجام شد", run.Do("dialog positive"));
                Assert.Equal("lblRemainedCredit TextView \"25\"", run.Field("lblRemainedCredit"));
                Assert.Equal("lblCount TextView \"1\"", run.Field("lblCount"));
                Assert.Equal(250000m, run.Club.Totals[("1001", Card)].Paid);

                // With the service stopped, the next purchase's confirmation ends in the error
                // dialog.
                run.Server.Stop();
                run.Do("dialog negative", "type txtAmount 1000", "click btnBuy");
                Assert.Contains("dialog: خطا [تایید]", run.Do("dialog positive"));
            }
        }

        [Fact]
        public void Buy_from_credit_uses_credit_refuses_more_than_remains_and_kasr_uses_what_remains()
        {
            using (var run = new AppRun())
            {
                run.Login();
                // Repeats the 250000 purchase, leaving 25 credit to spend.
                run.Do("type txtCardNum 123456789012", "type txtAmount 250000", "click btnBuy", "dialog positive", "dialog negative");

                // Spending 10 of the 25 leaves 15.
                run.Do("type txtAmount 10", "click btnBuyFromCredit");
                Assert.Contains("dialog: از اعتبار استفاده شد", run.Do("dialog positive"));
                Assert.Equal("lblRemainedCredit TextView \"15\"", run.Field("lblRemainedCredit"));

                // 100 exceeds the 15 left, so the purchase is refused and the service's Used total
                // stays at 10.
                run.Do("dialog negative", "type txtAmount 100", "click btnBuyFromCredit");
                Assert.Contains("dialog: اعتبار کافی نیست", run.Do("dialog positive"));
                Assert.Equal(10m, run.Club.Totals[("1001", Card)].Used);

                // With chkasr checked, the same 100 is accepted and spends all 15 that remain,
                // leaving 0.
                run.Do("dialog negative", "click chkasr", "type txtAmount 100", "click btnBuyFromCredit");
                Assert.Contains("dialog: از اعتبار استفاده شد", run.Do("dialog positive"));
                Assert.Equal("lblRemainedCredit TextView \"0\"", run.Field("lblRemainedCredit"));

                run.Server.Stop();
                run.Do("dialog negative", "type txtAmount 1", "click btnBuyFromCredit");
                Assert.Contains("dialog: خطا [تایید]", run.Do("dialog positive"));
            }
        }

        [Fact]
        public void Add_customer_fills_from_the_mobile_saves_and_keeps_the_form_on_an_error()
        {
            using (var run = new AppRun())
            {
                run.Login();
                // chbfill copies the mobile number into the username and retyped password fields.
                run.Do("item rightListView 1", "type txtFirstName سارا", "type txtLastname کریمی", "type txtMobile 09123334444", "click chbfill");
                Assert.Equal("txtUsername EditText \"09123334444\"", run.Field("txtUsername"));
                Assert.Equal("txtRetypepassword EditText \"09123334444\"", run.Field("txtRetypepassword"));

                // A mismatched retyped password keeps the app on the form with its fields intact.
                run.Do("type txtRetypepassword 1");
                var shown = run.Do("click btnSave");
                Assert.Contains("toast: رمز عبور و تکرار آن یکسان نیستند", shown);
                Assert.DoesNotContain("activity:", shown);
                Assert.Equal("txtFirstName EditText \"سارا\"", run.Field("txtFirstName"));

                run.Do("type txtRetypepassword 09123334444");
                shown = run.Do("click btnSave");
                Assert.Contains("toast: اطلاعات مشتری شما ثبت شد ، لطفاً کارت مشتری را فعال نمایید", shown);
                Assert.Contains("activity: activecard", shown);
                Assert.Equal("txtFirstNameac TextView \"سارا\"", run.Field("txtFirstNameac"));
                // The saved customer belongs to the logged-in merchant 1001.
                Assert.Equal("1001", run.Club.Customers.Last().MerchantId);
            }
        }

        [Fact]
        public void Activate_card_gives_the_latest_customer_a_typed_or_scanned_card()
        {
            using (var run = new AppRun())
            {
                run.Login();
                // Item 2 opens card activation for the latest customer, id 2 in the seed data.
                run.Do("item rightListView 2");
                Assert.Equal("txtIdac TextView \"2\"", run.Field("txtIdac"));
                Assert.Equal("txtFarsiDateEnteredac TextView \"1403/06/02\"", run.Field("txtFarsiDateEnteredac"));

                run.Do("camera " + AppRun.Barcode("111122223333"), "click btnReadBarcodeac");
                Assert.Equal("txtCardNumac EditText \"0000111122223333\"", run.Field("txtCardNumac"));

                // A card already in use is refused; 5555 is padded with twelve zeros and
                // activated.
                Assert.Contains("toast: این کارت قبلا استفاده شده است", run.Do("type txtCardNumac 123456789012", "click btnActive"));
                Assert.Contains("toast: کارت 0000000000005555 برای مریم احمدی فعال شد", run.Do("type txtCardNumac 5555", "click btnActive"));
                Assert.True(run.Club.Cards.Single(c => c.Number == "0000000000005555").Active);
            }
        }

        /// <summary>
        /// `option downloads` toggles the drawer. Menu items 0 to 2 open dashboard, addcustomer and
        /// activecard, 3 logs out and 4 exits.
        /// </summary>
        [Fact]
        public void Side_menu_opens_each_screen_logs_out_and_exits()
        {
            using (var run = new AppRun())
            {
                run.Login();
                foreach (var screen in new[] { "addcustomer", "activecard", "dashboard" })
                {
                    Assert.Contains("drawer open", run.Do("option downloads", "screen"));
                    Assert.Contains("drawer closed", run.Do("option downloads", "screen"));
                    var shown = run.Do("screen");
                    Assert.Contains("[0] خرید مشتری", shown);
                    Assert.Contains("[4] خروج", shown);
                    Assert.Contains("activity: " + screen, run.Do("item rightListView " + (screen == "dashboard" ? 0 : screen == "addcustomer" ? 1 : 2)));
                }
                Assert.Contains("activity: login", run.Do("item rightListView 3"));
                // Logout keeps merchant row 1 but clears its lblMerchantid.
                Assert.Null(merchantRepository.Getmerchant(1).lblMerchantid);

                run.Do("type txtuser shop", "type txtpass 1234", "click btnlogin");
                Assert.EndsWith("closed\n", run.Do("item rightListView 4"));
            }
        }

        [Fact]
        public void Wview_shows_the_page_its_intent_names()
        {
            using (var run = new AppRun())
            {
                run.Start();
                // The url extra given to `start wview` is the page the web view loads.
                Assert.Contains("webview: http://www.pay.example/help", run.Do("start wview url=http://www.pay.example/help"));
            }
        }

        [Fact]
        public void Deep_link_starts_the_splash_screen()
        {
            using (var run = new AppRun())
            {
                var shown = run.Do("open wori://pay.example/paid?id=1002");
                // A wori link enters through the splash screen, which then goes on to login as a
                // normal start does.
                Assert.StartsWith("activity: SplashScreen\nactivity: login\n", shown);
                Assert.Contains("browser: http://www.pay.example/", run.Do("open http://www.pay.example/"));
            }
        }
    }
}
