// Stands in for the product's web API: a member, its profile and settings; billing state is internal only.
using System;
using System.Text.Json.Serialization;

namespace ApiServer
{
    public class Member : Entity
    {
        public int Id { get; set; }
        public string Username { get; set; }
        [Private] public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public int Ftp { get; set; }
        public double WeightKg { get; set; }
        public bool IsMetric { get; set; }
        /// <summary>Male, Female or Unspecified.</summary>
        public string Gender { get; set; }
        public int WheelCircumferenceMm { get; set; }
        public string AvatarUrl { get; set; }
        public MemberSettings Settings { get; set; } = new MemberSettings();

        // Billing: never read from JSON (seed or request) nor written to it; only Billing sets these.
        [JsonIgnore] public bool Paid { get; internal set; }
        [JsonIgnore] public string Plan { get; internal set; }
        [JsonIgnore] public bool Canceling { get; internal set; }
        [JsonIgnore] public DateTime? PaidThrough { get; internal set; }
        [JsonIgnore] public DateTime? FirstPayment { get; internal set; }
        [JsonIgnore] public PaymentMethod PaymentMethod { get; internal set; }

        public bool IsActive => Paid && (!Canceling || PaidThrough == null || DateTime.Today <= PaidThrough.Value);
        /// <summary>"active" or "inactive" (no paid subscription: the program asks to renew).</summary>
        public string AccountStatus => IsActive ? "active" : "inactive";
    }
}
