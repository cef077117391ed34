using System.Text.RegularExpressions;
using VeldaRia.webservice;
using Xunit;

namespace VeldaRia.Tests
{
    /// <summary>The club service's rules that the jobs rest on, through the app's own WebService proxy.</summary>
    public class ServiceRulesTests
    {
        [Fact]
        public void Each_call_needs_the_fc_of_the_merchants_latest_login()
        {
            using (var run = new AppRun())
            {
                var s = new WebService();
                var first = s.getmerchantdetail("shop", "1234").fc;
                Assert.Equal("", s.showcarddetail("1001", "0000123456789012", first).lblerr);
                var second = s.getmerchantdetail("shop", "1234").fc;
                Assert.NotEqual(first, second);
                Assert.Equal("کد امنیتی نامعتبر است، دوباره وارد شوید", s.showcarddetail("1001", "0000123456789012", first).lblerr);
                Assert.Equal("کد امنیتی نامعتبر است، دوباره وارد شوید", s.getlatestcus("1002", second).lblerr);
            }
        }

        [Fact]
        public void Purchases_need_a_known_active_card_and_a_positive_amount()
        {
            using (var run = new AppRun())
            {
                var s = new WebService();
                var fc = s.getmerchantdetail("shop", "1234").fc;
                buyresult Buy(string card, string amount) => s.buy(amount, card, amount, "", "", "", "1001", "", "", "", "", fc);
                Assert.Equal("کارت یافت نشد", Buy("0000000000000001", "1000").lblerr);
                Assert.Equal("کارت فعال نیست", Buy("0000999988887777", "1000").lblerr);
                Assert.Equal("مبلغ نامعتبر است", Buy("0000123456789012", "-5").lblerr);
                Assert.Equal("", Buy("0000123456789012", "25000").lblerr);
                Assert.Equal("2", s.showcarddetail("1001", "0000123456789012", fc).lblRemainedCredit);
                Assert.Equal("کارت فعال نیست", s.kasrbuyfromcredit("1", "0000999988887777", "1", "", "", "", "1001", "", "", "", "", "", "", fc).lblerr);
            }
        }

        [Fact]
        public void Registering_needs_the_required_fields_matching_passwords_and_a_new_username()
        {
            using (var run = new AppRun())
            {
                var s = new WebService();
                var fc = s.getmerchantdetail("shop", "1234").fc;
                addcusresult Add(string first, string user, string pass, string retype) =>
                    s.addcuswithrepresenter(first, "کریمی", user, pass, retype, "", "", "", "09125556666", "1001", "", fc);
                Assert.Equal("نام، نام خانوادگی، موبایل، نام کاربری و رمز عبور را وارد نمایید", Add("", "u1", "p", "p").lblerr);
                Assert.Equal("این نام کاربری قبلا ثبت شده است", Add("سارا", "09121111111", "p", "p").lblerr);
                Assert.Equal("", Add("سارا", "u1", "p", "p").lblerr);
                var latest = s.getlatestcus("1001", fc);
                Assert.Equal("3", latest.Id);
                Assert.Matches(new Regex(@"^1[34]\d\d/\d\d/\d\d$"), latest.FarsiDateEntered);
                Assert.Equal("مشتری یافت نشد", s.activecard("99", "0000000000000099", "", "", fc).lblerr);
            }
        }
    }
}
