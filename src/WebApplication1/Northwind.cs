/*
 * Defines the client-side Customer and Order entities, which serialize as data contracts and
 * report field changes to their Entity base class. Each scalar setter runs the same guarded
 * sequence: return early when the value is unchanged, call ValidateProperty, raise the changing
 * notification, store the field, then raise the changed notification. The two types are linked
 * through Order.CustomerID and Customer.CustomerID. Customer.Orders is a lazily built collection
 * whose filter, attach and detach callbacks call back into Order.Customer, and the Order.Customer
 * setter updates the foreign key and both sides of the link. GetIdentity on each type returns its
 * key field.
 */
namespace WebApplication1 {
    
    /// <summary>
    /// Customer entity described in database as table
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/WebApplication1")]
    public sealed class Customer : System.Windows.Ria.Entity {
        
        /// <summary>
        /// Backing fields are written only inside the property setters, so every change passes
        /// through validation and the change notifications; assigning a field directly would bypass
        /// both.
        /// </summary>
        private string _address;
        
        private string _city;
        
        private string _companyName;
        
        private string _contactName;
        
        private string _contactTitle;
        
        private string _country;
        
        /// <summary>
        /// Key value: CustomerID carries KeyAttribute, GetIdentity returns this field, and
        /// FilterOrders compares orders against it.
        /// </summary>
        private string _customerID;
        
        private string _fax;
        
        /// <summary>
        /// Null until Orders is first read; the getter creates the collection on demand and reuses
        /// it afterwards.
        /// </summary>
        private System.Windows.Ria.EntityCollection<Order> _orders;
        
        private string _phone;
        
        private string _postalCode;
        
        private string _region;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Customer"/> class.
        /// </summary>
        public Customer() {
        }
        
        /// <summary>
        /// Gets or sets the 'Address' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(60)]
        public string Address {
            get {
                return this._address;
            }
            set {
                // Strings compare by ordinal value here, so assigning an equal string, or null
                // over null, returns without validation or notifications; "Main St" over "Main St"
                // changes nothing, while "main st" counts as a change.
                if ((this._address != value)) {
                    // Validation comes before the changing notification and the assignment, so if
                    // it throws for a value such as 61 characters against StringLength(60), the
                    // field is left as it was and no notification is raised.
                    this.ValidateProperty("Address", value);
                    // The changing/changed pair brackets the write, so the base entity is notified
                    // while the old value is still in the field and again once the new one is
                    // stored.
                    this.RaiseDataMemberChanging("Address");
                    this._address = value;
                    // Changed is raised only after the field holds the new value, so handlers that
                    // read the property see the new value.
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'City' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string City {
            get {
                return this._city;
            }
            set {
                // Same guarded sequence as Address; here the checked length is 15, so a
                // 16-character city fails validation.
                if ((this._city != value)) {
                    this.ValidateProperty("City", value);
                    this.RaiseDataMemberChanging("City");
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CompanyName' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(40)]
        public string CompanyName {
            get {
                return this._companyName;
            }
            set {
                // Same sequence, with a 40-character limit from StringLength(40).
                if ((this._companyName != value)) {
                    this.ValidateProperty("CompanyName", value);
                    this.RaiseDataMemberChanging("CompanyName");
                    this._companyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ContactName' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(30)]
        public string ContactName {
            get {
                return this._contactName;
            }
            set {
                // Same sequence; 30 characters is the limit for ContactName, and ContactTitle
                // below uses the same limit.
                if ((this._contactName != value)) {
                    this.ValidateProperty("ContactName", value);
                    this.RaiseDataMemberChanging("ContactName");
                    this._contactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ContactTitle' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(30)]
        public string ContactTitle {
            get {
                return this._contactTitle;
            }
            set {
                if ((this._contactTitle != value)) {
                    this.ValidateProperty("ContactTitle", value);
                    this.RaiseDataMemberChanging("ContactTitle");
                    this._contactTitle = value;
                    this.RaiseDataMemberChanged("ContactTitle");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Country' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string Country {
            get {
                return this._country;
            }
            set {
                // Same sequence, with a 15-character limit.
                if ((this._country != value)) {
                    this.ValidateProperty("Country", value);
                    this.RaiseDataMemberChanging("Country");
                    this._country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CustomerID' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.KeyAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(5)]
        public string CustomerID {
            get {
                return this._customerID;
            }
            set {
                // Changing the key goes through the same path as any other field; orders keep
                // their own CustomerID, which this setter does not touch, so FilterOrders no
                // longer matches them against the new key.
                if ((this._customerID != value)) {
                    this.ValidateProperty("CustomerID", value);
                    this.RaiseDataMemberChanging("CustomerID");
                    this._customerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Fax' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(24)]
        public string Fax {
            get {
                return this._fax;
            }
            set {
                // Same sequence; Fax and Phone both allow 24 characters.
                if ((this._fax != value)) {
                    this.ValidateProperty("Fax", value);
                    this.RaiseDataMemberChanging("Fax");
                    this._fax = value;
                    this.RaiseDataMemberChanged("Fax");
                }
            }
        }
        
        /// <summary>
        /// Gets the collection of related 'Order' entities.
        /// </summary>
        [System.ComponentModel.DataAnnotations.AssociationAttribute("Customer_Order", "CustomerID", "CustomerID")]
        public System.Windows.Ria.EntityCollection<Order> Orders {
            get {
                if ((this._orders == null)) {
                    // The collection is given this customer as owner, the member name "Orders",
                    // FilterOrders to decide which orders belong, and AttachOrders/DetachOrders to
                    // run when an order is added or removed, which is how adding to Orders also
                    // sets the order's Customer.
                    this._orders = new System.Windows.Ria.EntityCollection<Order>(this, "Orders", new System.Func<Order, bool>(this.FilterOrders), new System.Action<Order>(this.AttachOrders), new System.Action<Order>(this.DetachOrders));
                }
                return this._orders;
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Phone' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(24)]
        public string Phone {
            get {
                return this._phone;
            }
            set {
                if ((this._phone != value)) {
                    this.ValidateProperty("Phone", value);
                    this.RaiseDataMemberChanging("Phone");
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'PostalCode' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(10)]
        public string PostalCode {
            get {
                return this._postalCode;
            }
            set {
                // Same sequence; PostalCode allows 10 characters.
                if ((this._postalCode != value)) {
                    this.ValidateProperty("PostalCode", value);
                    this.RaiseDataMemberChanging("PostalCode");
                    this._postalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Region' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string Region {
            get {
                return this._region;
            }
            set {
                // Same sequence; Region allows 15 characters.
                if ((this._region != value)) {
                    this.ValidateProperty("Region", value);
                    this.RaiseDataMemberChanging("Region");
                    this._region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }
        
        // Adds the specified 'Order' entity to the 'Orders' collection.
        private void AttachOrders(Order entity) {
            // Assigning through Order.Customer rather than its field lets that setter update
            // CustomerID and the reference; when the order already points at this customer the
            // setter sees no change and returns, which keeps Orders.Add and this callback from
            // calling each other without end.
            entity.Customer = this;
        }
        
        // Removes the specified 'Order' entity from the 'Orders' collection.
        private void DetachOrders(Order entity) {
            // Clearing Customer also sets the order's CustomerID to null through the
            // Order.Customer setter; if the order has no customer already, the setter returns at
            // once.
            entity.Customer = null;
        }
        
        // Determines whether the specified 'Order' is related to this instance.
        private bool FilterOrders(Order entity) {
            // Uses string ==, so matching is ordinal and case-sensitive: an order with "C0001"
            // belongs to customer "C0001" but not to "c0001", and an order with a null CustomerID
            // matches a customer whose key is also null.
            return (entity.CustomerID == this.CustomerID);
        }
        
        /// <summary>
        /// Computes a value from the key properties of this object.
        /// </summary>
        /// <returns>An object value that uniquely identifies this instance.</returns>
        public override object GetIdentity() {
            // Returns the raw key field, which is null until CustomerID is set.
            return this._customerID;
        }
    }
    
    /// <summary>
    /// Order entity described in database as table
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/WebApplication1")]
    public sealed class Order : System.Windows.Ria.Entity {
        
        /// <summary>
        /// Null until the Customer property is first read; the getter creates the reference
        /// wrapper, and the setter relies on that.
        /// </summary>
        private System.Windows.Ria.EntityRef<Customer> _customer;
        
        private string _customerID;
        
        /// <summary>
        /// Nullable fields hold values that may be absent; their setters compare with the lifted !=
        /// operator.
        /// </summary>
        private System.Nullable<int> _employeeID;
        
        private System.Nullable<decimal> _freight;
        
        private System.Nullable<System.DateTime> _orderDate;
        
        /// <summary>
        /// Key field; a plain int, so it reads 0 until OrderID is assigned.
        /// </summary>
        private int _orderID;
        
        private System.Nullable<System.DateTime> _requiredDate;
        
        private string _shipAddress;
        
        private string _shipCity;
        
        private string _shipCountry;
        
        private string _shipName;
        
        private System.Nullable<System.DateTime> _shippedDate;
        
        private string _shipPostalCode;
        
        private string _shipRegion;
        
        private System.Nullable<int> _shipVia;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Order"/> class.
        /// </summary>
        public Order() {
        }
        
        /// <summary>
        /// Gets or sets the 'Customer' value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.AssociationAttribute("Customer_Order", "CustomerID", "CustomerID", IsForeignKey=true)]
        public Customer Customer {
            get {
                if ((this._customer == null)) {
                    // The reference is given this order as owner, the member name "Customer", and
                    // FilterCustomer, which selects the customer whose CustomerID matches this
                    // order's.
                    this._customer = new System.Windows.Ria.EntityRef<Customer>(this, "Customer", new System.Func<Customer, bool>(this.FilterCustomer));
                }
                // Returns the customer the reference currently holds, or null when none is set.
                return this._customer.Entity;
            }
            set {
                // Reading through the getter rather than the field guarantees _customer exists
                // before the steps below assign _customer.Entity.
                Customer previous = this.Customer;
                // Reassigning the same customer does nothing, which is what ends the round trip
                // through Orders.Add and AttachOrders.
                if ((previous != value)) {
                    this.ValidateProperty("Customer", value);
                    if ((previous != null)) {
                        // The reference is cleared before calling Remove, so if Remove invokes
                        // DetachOrders, its assignment of null finds Customer already null and
                        // returns without recursing.
                        this._customer.Entity = null;
                        previous.Orders.Remove(this);
                    }
                    if ((value != null)) {
                        // The foreign key is copied from the new customer before the reference is
                        // stored. Moving an order from customer "C0001" to "C0002" removes it from
                        // the first customer's Orders, sets CustomerID to "C0002" with its own
                        // change notifications, then adds it to the second customer's Orders.
                        this.CustomerID = value.CustomerID;
                    }
                    else {
                        // Clearing the customer also clears the foreign key.
                        this.CustomerID = null;
                    }
                    // Stored after CustomerID is updated, so the reference and the key agree and
                    // FilterCustomer matches the stored customer.
                    this._customer.Entity = value;
                    if ((value != null)) {
                        // Adding may invoke AttachOrders, which assigns this customer again; the
                        // equality check above makes that a no-op.
                        value.Orders.Add(this);
                    }
                    // Customer is not a DataMember, so it raises a plain property change; the
                    // serialized change travels through CustomerID, which raised its own
                    // notifications above.
                    this.RaisePropertyChanged("Customer");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CustomerID' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(5)]
        public string CustomerID {
            get {
                return this._customerID;
            }
            set {
                // Setting CustomerID directly does not update the Customer reference or either
                // Orders collection; only the Customer setter keeps them in step.
                if ((this._customerID != value)) {
                    this.ValidateProperty("CustomerID", value);
                    this.RaiseDataMemberChanging("CustomerID");
                    this._customerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EmployeeID' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                // Lifted comparison on int?: null against 5 counts as a change, null against null
                // does not.
                if ((this._employeeID != value)) {
                    this.ValidateProperty("EmployeeID", value);
                    this.RaiseDataMemberChanging("EmployeeID");
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Freight' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Freight {
            get {
                return this._freight;
            }
            set {
                // decimal? equality compares values, not scale, so replacing 1.0 with 1.00 is
                // treated as no change and raises nothing.
                if ((this._freight != value)) {
                    this.ValidateProperty("Freight", value);
                    this.RaiseDataMemberChanging("Freight");
                    this._freight = value;
                    this.RaiseDataMemberChanged("Freight");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OrderDate' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OrderDate {
            get {
                return this._orderDate;
            }
            set {
                // DateTime equality compares ticks only and ignores Kind, so the same instant with
                // a different Kind is treated as unchanged.
                if ((this._orderDate != value)) {
                    this.ValidateProperty("OrderDate", value);
                    this.RaiseDataMemberChanging("OrderDate");
                    this._orderDate = value;
                    this.RaiseDataMemberChanged("OrderDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OrderID' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.KeyAttribute()]
        public int OrderID {
            get {
                return this._orderID;
            }
            set {
                // The key changes through the same guarded path as other fields, and GetIdentity
                // reads the new value at once.
                if ((this._orderID != value)) {
                    this.ValidateProperty("OrderID", value);
                    this.RaiseDataMemberChanging("OrderID");
                    this._orderID = value;
                    this.RaiseDataMemberChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'RequiredDate' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> RequiredDate {
            get {
                return this._requiredDate;
            }
            set {
                // Same lifted comparison as OrderDate.
                if ((this._requiredDate != value)) {
                    this.ValidateProperty("RequiredDate", value);
                    this.RaiseDataMemberChanging("RequiredDate");
                    this._requiredDate = value;
                    this.RaiseDataMemberChanged("RequiredDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipAddress' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(60)]
        public string ShipAddress {
            get {
                return this._shipAddress;
            }
            set {
                // Same sequence; ShipAddress allows 60 characters, like Address.
                if ((this._shipAddress != value)) {
                    this.ValidateProperty("ShipAddress", value);
                    this.RaiseDataMemberChanging("ShipAddress");
                    this._shipAddress = value;
                    this.RaiseDataMemberChanged("ShipAddress");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipCity' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string ShipCity {
            get {
                return this._shipCity;
            }
            set {
                // ShipCity, ShipCountry and ShipRegion each allow 15 characters.
                if ((this._shipCity != value)) {
                    this.ValidateProperty("ShipCity", value);
                    this.RaiseDataMemberChanging("ShipCity");
                    this._shipCity = value;
                    this.RaiseDataMemberChanged("ShipCity");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipCountry' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string ShipCountry {
            get {
                return this._shipCountry;
            }
            set {
                if ((this._shipCountry != value)) {
                    this.ValidateProperty("ShipCountry", value);
                    this.RaiseDataMemberChanging("ShipCountry");
                    this._shipCountry = value;
                    this.RaiseDataMemberChanged("ShipCountry");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipName' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(40)]
        public string ShipName {
            get {
                return this._shipName;
            }
            set {
                // ShipName allows 40 characters, like CompanyName.
                if ((this._shipName != value)) {
                    this.ValidateProperty("ShipName", value);
                    this.RaiseDataMemberChanging("ShipName");
                    this._shipName = value;
                    this.RaiseDataMemberChanged("ShipName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShippedDate' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ShippedDate {
            get {
                return this._shippedDate;
            }
            set {
                // Same lifted comparison as OrderDate.
                if ((this._shippedDate != value)) {
                    this.ValidateProperty("ShippedDate", value);
                    this.RaiseDataMemberChanging("ShippedDate");
                    this._shippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipPostalCode' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(10)]
        public string ShipPostalCode {
            get {
                return this._shipPostalCode;
            }
            set {
                // ShipPostalCode allows 10 characters.
                if ((this._shipPostalCode != value)) {
                    this.ValidateProperty("ShipPostalCode", value);
                    this.RaiseDataMemberChanging("ShipPostalCode");
                    this._shipPostalCode = value;
                    this.RaiseDataMemberChanged("ShipPostalCode");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipRegion' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(15)]
        public string ShipRegion {
            get {
                return this._shipRegion;
            }
            set {
                if ((this._shipRegion != value)) {
                    this.ValidateProperty("ShipRegion", value);
                    this.RaiseDataMemberChanging("ShipRegion");
                    this._shipRegion = value;
                    this.RaiseDataMemberChanged("ShipRegion");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipVia' value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ShipVia {
            get {
                return this._shipVia;
            }
            set {
                // Same lifted int? comparison as EmployeeID.
                if ((this._shipVia != value)) {
                    this.ValidateProperty("ShipVia", value);
                    this.RaiseDataMemberChanging("ShipVia");
                    this._shipVia = value;
                    this.RaiseDataMemberChanged("ShipVia");
                }
            }
        }
        
        // Determines whether the specified 'Customer' is related to this instance.
        private bool FilterCustomer(Customer entity) {
            // Ordinal, case-sensitive match on CustomerID, mirroring FilterOrders; a null key on
            // both sides counts as a match.
            return (entity.CustomerID == this.CustomerID);
        }
        
        /// <summary>
        /// Computes a value from the key properties of this object.
        /// </summary>
        /// <returns>An object value that uniquely identifies this instance.</returns>
        public override object GetIdentity() {
            // Boxes the int key; an order whose OrderID was never set reports 0.
            return this._orderID;
        }
    }
}
