-- The Northwind tables that NorthwindDomainService reads: one column a data member of Customer and
-- Order, with the lengths of their StringLength rules.
CREATE TABLE customers (
    customerid varchar(5) PRIMARY KEY,
    companyname varchar(40),
    contactname varchar(30),
    contacttitle varchar(30),
    address varchar(60),
    city varchar(15),
    region varchar(15),
    postalcode varchar(10),
    country varchar(15),
    phone varchar(24),
    fax varchar(24)
);

CREATE TABLE orders (
    orderid serial PRIMARY KEY,
    customerid varchar(5) REFERENCES customers (customerid),
    employeeid integer,
    orderdate timestamp,
    requireddate timestamp,
    shippeddate timestamp,
    shipvia integer,
    freight numeric(19, 4),
    shipname varchar(40),
    shipaddress varchar(60),
    shipcity varchar(15),
    shipregion varchar(15),
    shippostalcode varchar(10),
    shipcountry varchar(15)
);
