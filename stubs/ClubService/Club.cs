// Stands in for the club's web service (server): its data and rules, computed from the seed file's
// merchants, customers and cards, kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ClubService
{
    public class Merchant
    {
        public string Id, User, Pass, Name, Fc;
        public decimal Point, Rial, Debt;
    }

    public class Customer
    {
        public string Id, MerchantId, FirstName, LastName, UserName, Password, Mobile, SecPass, NationalCode, PostalAddress, Tel, Representer, DateEntered;
    }

    public class Card
    {
        public string Number, CustomerId;
        public bool Active;
    }

    /// <summary>One merchant's totals for one card.</summary>
    public class Totals
    {
        public decimal Paid, Points, Credit, Count, Used;
        public decimal Remaining => Credit - Used;
    }

    public class Club
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        public string AppVersion, AppName, AppAddress;
        public readonly List<Merchant> Merchants;
        public readonly List<Customer> Customers;
        public readonly List<Card> Cards;
        public readonly Dictionary<(string merchant, string card), Totals> Totals = new Dictionary<(string, string), Totals>();
        readonly Random random = new Random();

        public Club(string seedFile)
        {
            var seed = XDocument.Load(seedFile).Root;
            Merchants = seed.Elements("merchant").Select(e => new Merchant
            {
                Id = (string)e.Attribute("id"), User = (string)e.Attribute("user"), Pass = (string)e.Attribute("pass"), Name = (string)e.Attribute("name"),
                Point = (decimal)e.Attribute("point"), Rial = (decimal)e.Attribute("rial"), Debt = (decimal)e.Attribute("debt")
            }).ToList();
            Customers = seed.Elements("customer").Select(e => new Customer
            {
                Id = (string)e.Attribute("id"), MerchantId = (string)e.Attribute("merchant"), FirstName = (string)e.Attribute("firstname"),
                LastName = (string)e.Attribute("lastname"), UserName = (string)e.Attribute("username"), Password = (string)e.Attribute("password"),
                Mobile = (string)e.Attribute("mobile"), SecPass = (string)e.Attribute("secpass"), DateEntered = (string)e.Attribute("date")
            }).ToList();
            Cards = seed.Elements("card").Select(e => new Card
            {
                Number = (string)e.Attribute("number"), CustomerId = (string)e.Attribute("customer"), Active = (bool)e.Attribute("active")
            }).ToList();
        }

        /// <summary>Answers one web service call: the result's fields by name.</summary>
        public Dictionary<string, string> Call(string method, Func<string, string> arg)
        {
            lock (this)
            {
                switch (method)
                {
                    case "update":
                        return Result(("appversion", AppVersion), ("appname", AppName), ("appaddress", AppAddress));
                    case "getmerchantdetail":
                        return GetMerchantDetail(arg("user"), arg("pass"));
                    case "showcarddetail":
                        return ShowCardDetail(Authorize(arg("merchantid"), arg("fc")), arg("cardnum"));
                    case "buy":
                        return Buy(Authorize(arg("merchantid"), arg("fc")), arg("cardnum"), arg("amount"));
                    case "buyfromcredit":
                    case "kasrbuyfromcredit":
                        return BuyFromCredit(Authorize(arg("merchantid"), arg("fc")), arg("cardnum"), arg("amount"), method == "kasrbuyfromcredit");
                    case "addcuswithrepresenter":
                        return AddCustomer(Authorize(arg("merchantid"), arg("fc")), arg);
                    case "getlatestcus":
                        return GetLatestCustomer(Authorize(arg("merchantid"), arg("fc")));
                    case "activecard":
                        return ActiveCard(Merchants.FirstOrDefault(m => m.Fc != null && m.Fc == arg("fc")), arg("customerid"), arg("cardnum"));
                    default:
                        throw new ArgumentException("no web method " + method);
                }
            }
        }

        static Dictionary<string, string> Result(params (string name, string value)[] fields) => fields.ToDictionary(f => f.name, f => f.value);
        static Dictionary<string, string> Error(string message) => Result(("lblerr", message));
        static string Number(decimal value) => value.ToString(Invariant);

        Merchant Authorize(string merchantId, string fc) => Merchants.FirstOrDefault(m => m.Id == merchantId && m.Fc != null && m.Fc == fc);

        const string Unauthorized = "کد امنیتی نامعتبر است، دوباره وارد شوید";

        Dictionary<string, string> GetMerchantDetail(string user, string pass)
        {
            var merchant = Merchants.FirstOrDefault(m => m.User == user && m.Pass == pass);
            if (merchant == null) return Error("نام کاربری یا رمز عبور اشتباه است");
            if (merchant.Debt > 0)
                return Result(("lblerr", "deactive"), ("lblMerchantid", merchant.Id), ("lblMerchantName", merchant.Name), ("lblBedehi", Number(merchant.Debt)));
            merchant.Fc = Guid.NewGuid().ToString("N");
            return Result(("lblerr", "succeed"), ("lblMerchantid", merchant.Id), ("lblMerchantName", merchant.Name),
                ("lblPoint", Number(merchant.Point)), ("lblRial", Number(merchant.Rial)), ("fc", merchant.Fc));
        }

        Totals TotalsOf(Merchant merchant, string card)
        {
            if (!Totals.TryGetValue((merchant.Id, card), out var totals)) Totals[(merchant.Id, card)] = totals = new Totals();
            return totals;
        }

        Dictionary<string, string> ShowCardDetail(Merchant merchant, string cardNumber)
        {
            if (merchant == null) return Error(Unauthorized);
            var card = Cards.FirstOrDefault(c => c.Number == cardNumber);
            if (card == null) return Error("کارت یافت نشد");
            var customer = Customers.First(c => c.Id == card.CustomerId);
            var totals = TotalsOf(merchant, card.Number);
            return Result(("lblerr", ""), ("lblCustomerid", customer.Id), ("lblCardfname", customer.FirstName), ("lblcardlname", customer.LastName),
                ("lblmob", customer.Mobile), ("lblsecpass", customer.SecPass), ("lblCardactived", card.Active ? "True" : "False"),
                ("lblTotalpaidtous", Number(totals.Paid)), ("lblTotalpointfromus", Number(totals.Points)), ("lblTotalcreditfromus", Number(totals.Credit)),
                ("lblCardcredit", Number(totals.Remaining)), ("lblCount", Number(totals.Count)), ("lblUsedCredit", Number(totals.Used)),
                ("lblRemainedCredit", Number(totals.Remaining)));
        }

        /// <summary>Why a payment with this card and amount is refused, or null when it may go ahead.</summary>
        string Refusal(Merchant merchant, string cardNumber, string amountText, out decimal amount)
        {
            amount = 0;
            var card = Cards.FirstOrDefault(c => c.Number == cardNumber);
            if (merchant == null) return Unauthorized;
            if (card == null) return "کارت یافت نشد";
            if (!card.Active) return "کارت فعال نیست";
            return decimal.TryParse(amountText, NumberStyles.Number, Invariant, out amount) && amount > 0 ? null : "مبلغ نامعتبر است";
        }

        Dictionary<string, string> Buy(Merchant merchant, string cardNumber, string amountText)
        {
            var refusal = Refusal(merchant, cardNumber, amountText, out var amount);
            if (refusal != null) return Error(refusal);
            var totals = TotalsOf(merchant, cardNumber);
            var earned = Math.Floor(amount / merchant.Rial * merchant.Point);
            totals.Paid += amount;
            totals.Count += 1;
            totals.Credit += earned;
            totals.Points += earned;
            return Error("");
        }

        /// <summary>Pays from the card's remaining credit; kasr uses what remains up to the amount instead of refusing.</summary>
        Dictionary<string, string> BuyFromCredit(Merchant merchant, string cardNumber, string amountText, bool kasr)
        {
            var refusal = Refusal(merchant, cardNumber, amountText, out var amount);
            if (refusal != null) return Error(refusal);
            var totals = TotalsOf(merchant, cardNumber);
            if (amount > totals.Remaining && !kasr) return Error("اعتبار کافی نیست");
            totals.Used += Math.Min(amount, totals.Remaining);
            return Error("");
        }

        Dictionary<string, string> AddCustomer(Merchant merchant, Func<string, string> arg)
        {
            if (merchant == null) return Error(Unauthorized);
            if (new[] { "firstname", "lastname", "username", "password", "mobile" }.Any(f => string.IsNullOrWhiteSpace(arg(f))))
                return Error("نام، نام خانوادگی، موبایل، نام کاربری و رمز عبور را وارد نمایید");
            if (arg("password") != arg("retypepassword")) return Error("رمز عبور و تکرار آن یکسان نیستند");
            if (Customers.Any(c => c.UserName == arg("username"))) return Error("این نام کاربری قبلا ثبت شده است");
            var calendar = new PersianCalendar();
            var today = DateTime.Now;
            Customers.Add(new Customer
            {
                Id = Number(Customers.Select(c => decimal.Parse(c.Id, Invariant)).DefaultIfEmpty(0).Max() + 1),
                MerchantId = merchant.Id, FirstName = arg("firstname"), LastName = arg("lastname"), UserName = arg("username"),
                Password = arg("password"), Mobile = arg("mobile"), NationalCode = arg("nationalcode"), PostalAddress = arg("postaladdress"),
                Tel = arg("tel"), Representer = arg("representer"), SecPass = random.Next(1000, 10000).ToString(Invariant),
                DateEntered = $"{calendar.GetYear(today):0000}/{calendar.GetMonth(today):00}/{calendar.GetDayOfMonth(today):00}"
            });
            return Error("");
        }

        Dictionary<string, string> GetLatestCustomer(Merchant merchant)
        {
            if (merchant == null) return Error(Unauthorized);
            var customer = Customers.LastOrDefault(c => c.MerchantId == merchant.Id);
            if (customer == null) return Error("مشتری ثبت نشده است");
            var totals = Cards.Where(c => c.CustomerId == customer.Id).Select(c => TotalsOf(merchant, c.Number)).ToList();
            return Result(("lblerr", ""), ("Id", customer.Id), ("FirstName", customer.FirstName), ("LastName", customer.LastName),
                ("UserName", customer.UserName), ("Mobile", customer.Mobile), ("FarsiDateEntered", customer.DateEntered),
                ("TotalPaid", Number(totals.Sum(t => t.Paid))), ("TotalPoints", Number(totals.Sum(t => t.Points))), ("TotalCredit", Number(totals.Sum(t => t.Credit))));
        }

        Dictionary<string, string> ActiveCard(Merchant merchant, string customerId, string cardNumber)
        {
            if (merchant == null) return Error(Unauthorized);
            var customer = Customers.FirstOrDefault(c => c.Id == customerId);
            if (customer == null) return Error("مشتری یافت نشد");
            var card = Cards.FirstOrDefault(c => c.Number == cardNumber);
            if (card != null && (card.CustomerId != customer.Id || card.Active)) return Error("این کارت قبلا استفاده شده است");
            if (card == null) Cards.Add(card = new Card { Number = cardNumber, CustomerId = customer.Id });
            card.Active = true;
            return Error("کارت " + cardNumber + " برای " + customer.FirstName + " " + customer.LastName + " فعال شد");
        }
    }
}
