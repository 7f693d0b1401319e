-- The "practice" database of the SQL Server stand-in, on PostgreSQL 15.
--
-- The modules send T-SQL; the stand-in ADO.NET provider rewrites each statement
-- ([Billing Header] -> "billing header", select top N -> limit N, datediff(day, ...) ->
-- datediff('day', ...), ...). Unbracketed names fold to lowercase, so every table and
-- column here is named in lowercase, with the spaces the T-SQL uses.
--
-- Types follow what the C# code writes, as SQL Server would convert it:
--   flags/bits the code writes as C# int  -> integer (not boolean)
--   money (C# decimal)                    -> numeric(12,2)
--   dates (C# DateTime)                   -> timestamp (without time zone)
--   codes, names                          -> varchar
-- Every column has a default (0, '' or null) so that inserts naming only some columns
-- work; date columns default to null, and so does every column the code tests with
-- "is null" / isnull(a, b).
--
-- Loaded by setup.sh, then sample.sql.

create schema if not exists dbo;

------------------------------------------------------------------------------------------
-- T-SQL functions and operators that PostgreSQL lacks
------------------------------------------------------------------------------------------

-- isnull(a, b): one polymorphic function; anycompatible picks the common type, so
-- isnull(numeric_col, 0) is numeric, isnull(int, 0) int, isnull(varchar_col, '') varchar,
-- isnull(timestamp, getdate()) timestamp, isnull(max(x), 0) / isnull(sum(x), 0) the
-- aggregate's type, and isnull(null, '') text. No overloads, so no ambiguity.
create function isnull(anycompatible, anycompatible) returns anycompatible
	language sql immutable parallel safe
	as $$ select coalesce($1, $2) $$;

-- getdate(): local date and time, once per statement as in SQL Server.
create function getdate() returns timestamp
	language sql stable parallel safe
	as $$ select statement_timestamp()::timestamp $$;

-- getutcdate(): UTC date and time, without time zone.
create function getutcdate() returns timestamp
	language sql stable parallel safe
	as $$ select statement_timestamp() at time zone 'UTC' $$;

-- The unit names SQL Server accepts, and their abbreviations, to one name.
create function tsql_datepart_unit(unit text) returns text
	language sql immutable parallel safe
	as $$
	select case lower(trim(unit))
		when 'year' then 'year' when 'yy' then 'year' when 'yyyy' then 'year'
		when 'quarter' then 'quarter' when 'qq' then 'quarter' when 'q' then 'quarter'
		when 'month' then 'month' when 'mm' then 'month' when 'm' then 'month'
		when 'dayofyear' then 'dayofyear' when 'dy' then 'dayofyear' when 'y' then 'dayofyear'
		when 'day' then 'day' when 'dd' then 'day' when 'd' then 'day'
		when 'week' then 'week' when 'wk' then 'week' when 'ww' then 'week'
		when 'weekday' then 'weekday' when 'dw' then 'weekday' when 'w' then 'weekday'
		when 'hour' then 'hour' when 'hh' then 'hour'
		when 'minute' then 'minute' when 'mi' then 'minute' when 'n' then 'minute'
		when 'second' then 'second' when 'ss' then 'second' when 's' then 'second'
		when 'millisecond' then 'millisecond' when 'ms' then 'millisecond'
		else null end
	$$;

-- datediff(unit, a, b): as SQL Server, the number of unit boundaries crossed from a to b
-- (datediff(day, '2024-01-01 23:59', '2024-01-02 00:01') = 1; datediff(month, '2024-01-31',
-- '2024-02-01') = 1; weeks start on Sunday).
create function datediff(unit text, a timestamp, b timestamp) returns integer
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if a is null or b is null then
		return null;
	end if;
	case u
	when 'year' then
		return extract(year from b)::int - extract(year from a)::int;
	when 'quarter' then
		return (extract(year from b)::int * 4 + extract(quarter from b)::int)
			- (extract(year from a)::int * 4 + extract(quarter from a)::int);
	when 'month' then
		return (extract(year from b)::int - extract(year from a)::int) * 12
			+ extract(month from b)::int - extract(month from a)::int;
	when 'day', 'dayofyear', 'weekday' then
		return b::date - a::date;
	when 'week' then
		return ((b::date - extract(dow from b)::int) - (a::date - extract(dow from a)::int)) / 7;
	when 'hour' then
		return (extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int;
	when 'minute' then
		return (extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int;
	when 'second' then
		return extract(epoch from date_trunc('second', b) - date_trunc('second', a))::int;
	when 'millisecond' then
		return (extract(epoch from date_trunc('milliseconds', b) - date_trunc('milliseconds', a)) * 1000)::int;
	else
		raise exception 'datediff: unknown datepart %', unit;
	end case;
end
$$;

-- dateadd(unit, n, d): d plus n units; month and year ends clamp as in SQL Server
-- (dateadd(month, 1, '2024-01-31') = '2024-02-29').
create function dateadd(unit text, n integer, d timestamp) returns timestamp
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if n is null or d is null then
		return null;
	end if;
	case u
	when 'year' then return d + make_interval(years => n);
	when 'quarter' then return d + make_interval(months => 3 * n);
	when 'month' then return d + make_interval(months => n);
	when 'day', 'dayofyear', 'weekday' then return d + make_interval(days => n);
	when 'week' then return d + make_interval(weeks => n);
	when 'hour' then return d + make_interval(hours => n);
	when 'minute' then return d + make_interval(mins => n);
	when 'second' then return d + make_interval(secs => n);
	when 'millisecond' then return d + make_interval(secs => n / 1000.0);
	else raise exception 'dateadd: unknown datepart %', unit;
	end case;
end
$$;

-- datepart(unit, d): as SQL Server with the US defaults (weeks and weekdays start on
-- Sunday: weekday 1 = Sunday; week 1 is the week holding January 1).
create function datepart(unit text, d timestamp) returns integer
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if d is null then
		return null;
	end if;
	case u
	when 'year' then return extract(year from d)::int;
	when 'quarter' then return extract(quarter from d)::int;
	when 'month' then return extract(month from d)::int;
	when 'dayofyear' then return extract(doy from d)::int;
	when 'day' then return extract(day from d)::int;
	when 'week' then
		return (extract(doy from d)::int + extract(dow from date_trunc('year', d))::int - 1) / 7 + 1;
	when 'weekday' then return extract(dow from d)::int + 1;
	when 'hour' then return extract(hour from d)::int;
	when 'minute' then return extract(minute from d)::int;
	when 'second' then return floor(extract(second from d))::int;
	when 'millisecond' then return (floor(extract(milliseconds from d))::int) % 1000;
	else raise exception 'datepart: unknown datepart %', unit;
	end case;
end
$$;

-- String concatenation with +, as T-SQL ('a' + 'b', col + ', ' + col2, @param + '|%').
-- textcat is strict: null + 'x' is null, as in SQL Server.
create operator + (leftarg = text, rightarg = text, function = textcat);

-- SQL Server compares an int with a string by converting the string to int; PostgreSQL
-- has no int = varchar. A/R Tracking's drill-down filters compare int key columns with the
-- varchar [val] of its filter tables (w.[Billing Num] in (select [val] from [#dd_B])), so
-- these two operators give that comparison. A string that is no number fails, as there.
create function tsql_int_eq_text(integer, text) returns boolean
	language sql immutable parallel safe
	as $$ select $1 = $2::integer $$;
create function tsql_text_eq_int(text, integer) returns boolean
	language sql immutable parallel safe
	as $$ select $1::integer = $2 $$;
create operator = (leftarg = integer, rightarg = text, function = tsql_int_eq_text, commutator = =);
create operator = (leftarg = text, rightarg = integer, function = tsql_text_eq_int, commutator = =);

-- ltrim, abs, cast(... as varchar(50)), cast(... as date) and cast(... as decimal(9,2)),
-- the other T-SQL the modules use, exist in PostgreSQL with the same behaviour. The
-- modules use no len, rtrim, convert, charindex, substring, left, year/month/day.

------------------------------------------------------------------------------------------
-- Reference tables
------------------------------------------------------------------------------------------

create table "provider" (
	"code" varchar(20) primary key,
	"name" varchar(100) not null default '',            -- group or display name; '' -> use last/first/middle
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default ''
);

create table "insurance" (
	"code" varchar(20) primary key,
	"name" varchar(100) not null default '',
	"phone" varchar(20) not null default '',
	"address 1" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"pri ins category" varchar(20) not null default '',
	"sec ins category" varchar(20) not null default '',
	"ter ins category" varchar(20) not null default '',
	"insurance type" integer not null default 0,         -- 0..7: Commercial, Medicare, Medicaid, Champus, Workers Comp, Blue Cross, HMO, Other
	"timely filing days" integer not null default 0,     -- 0 = no limit
	"accept assignment" integer not null default 0       -- 1 = accepts assignment
);

create table "transaction code" (
	"code" varchar(20) primary key,
	"description" varchar(100) not null default '',
	"type" integer not null default 0                    -- TranCode.TRAN_* (src/NetCsProject/TranCode.cs)
);

create table "guarantor" (
	"code" varchar(20) primary key,
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"address 1" varchar(100) not null default '',
	"address 2" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"home phone" varchar(20) not null default '',
	"work phone" varchar(20) not null default '',
	"work extension" varchar(10) not null default '',
	"mobile phone" varchar(20) not null default ''
);

create table "patient" (
	"chart number" varchar(20) primary key,
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"middle name" varchar(50) not null default '',
	"address 1" varchar(100) not null default '',
	"address 2" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"zip plus 4" varchar(4) not null default '',
	"home phone" varchar(20) not null default '',
	"work phone" varchar(20) not null default '',
	"work extension" varchar(10) not null default '',
	"mobile phone" varchar(20) not null default '',
	"main phone" varchar(20) not null default '',
	"home email" varchar(100) not null default '',
	"work email" varchar(100) not null default '',
	"sex" integer not null default 0,                    -- 0 male, 1 female, 2 unknown
	"birth date" timestamp,
	"patient code" varchar(20) not null default '',
	"patient type" varchar(20) not null default '',
	"new patient date" timestamp,
	"last visit" timestamp,
	"responsible party - patient" varchar(20) not null default '',   -- chart number, or ''
	"responsible party - guarantor" varchar(20) not null default '', -- guarantor code, or ''
	"primary code" varchar(20) not null default '',
	"secondary code" varchar(20) not null default '',
	"tertiary code" varchar(20) not null default '',
	"primary insured id" varchar(30) not null default '',
	"primary policy" varchar(30) not null default '',
	"secondary insured id" varchar(30) not null default '',
	"secondary policy" varchar(30) not null default '',
	"tertiary insured id" varchar(30) not null default '',
	"tertiary policy" varchar(30) not null default '',
	"hold code 1" varchar(20) not null default '',
	"hold code 2" varchar(20) not null default '',
	"hold code 3" varchar(20) not null default '',
	"hold code 4" varchar(20) not null default '',
	"hold code 5" varchar(20) not null default '',
	"status" integer not null default 0,                 -- 2 = deleted (Patient Export skips those)
	"inactive" integer not null default 0,               -- 1 = inactive
	"billing status code" varchar(20) not null default '',
	"collection status" varchar(20) not null default ''  -- A/R status, a [Collection Status] code or ''
);

create table "collection status" (
	"code" varchar(20) primary key,
	"description" varchar(100) not null default ''
);

create table "practice setting" (
	"setting id" integer primary key,                    -- 3..6: aging bucket limits in days
	"value" varchar(255) not null default '',
	"description" varchar(100) not null default ''
);

create table "appointment" (
	"appointment id" integer primary key,
	"chart" varchar(20) not null default '',
	"appt date" timestamp,
	"provider" varchar(20) not null default '',
	"status" integer not null default 0,                 -- 9 = recall (Patient Export's Next Recall Date)
	"note" text not null default ''
);

------------------------------------------------------------------------------------------
-- Billings
------------------------------------------------------------------------------------------

create table "billing header" (
	"billing" integer primary key,
	"chart" varchar(20) not null default '',
	"provider" varchar(20) not null default '',          -- billing provider, [Provider].[Code]
	"ref physician code" varchar(20) not null default '',
	"facility" varchar(20) not null default '',
	"location" varchar(20) not null default '',
	"primary code" varchar(20) not null default '',      -- [Insurance].[Code], or ''
	"secondary code" varchar(20) not null default '',
	"tertiary code" varchar(20) not null default '',
	"bill primary" integer not null default 0,           -- 1 = bill this insurance
	"bill secondary" integer not null default 0,
	"bill tertiary" integer not null default 0,
	"insurance flag" integer not null default 0,
	"prim accept assign" integer not null default 0,
	"sec accept assign" integer not null default 0,
	"tert accept assign" integer not null default 0,
	"prim ins payment" numeric(12,2) not null default 0, -- insurance payments so far (negative, as [Extended])
	"sec ins payment" numeric(12,2) not null default 0,
	"tert ins payment" numeric(12,2) not null default 0,
	"copay" numeric(12,2) not null default 0,
	"created date" timestamp,
	"total" numeric(12,2) not null default 0,            -- sum of [Billing Detail].[Extended]
	"charges" numeric(12,2) not null default 0,          -- sum of the positive [Extended]
	"payments" numeric(12,2) not null default 0,         -- sum of the negative [Extended] (negative)
	"billing status code" varchar(20) not null default '',
	"collection status" varchar(20) not null default '',
	"collection status user" varchar(50) not null default '',
	"collection status date" timestamp
);
create index "billing header chart" on "billing header" ("chart");

create table "billing detail" (
	"unique id" integer primary key,                     -- assigned by the code (max + 1), not serial
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"item" integer not null default 0,
	"sub item" integer not null default 0,               -- 0 = the line; 1.. = payments/adjustments applied to it
	"transaction code" varchar(20) not null default '',
	"provider code" varchar(20) not null default '',     -- rendering provider
	"service date 1" timestamp,
	"service date 2" timestamp,
	"created date" timestamp,
	"created date - auto" timestamp default localtimestamp,
	"entry date" timestamp,
	"entry time" timestamp,                              -- 1753-01-01 plus the time of day
	"units" numeric(9,2) not null default 0,
	"charge" numeric(12,2) not null default 0,           -- per unit, positive
	"extended" numeric(12,2) not null default 0,         -- signed: charges +, payments and credits -
	"patient portion" numeric(12,2) not null default 0,  -- per unit, for insurance charges
	"charge patient only" integer not null default 0,
	"payment id" integer not null default 0,             -- > 0: prepayment
	"print detail" integer not null default 0,
	"detail note" text not null default '',
	"diagnosis 1" varchar(10) not null default '',
	"diagnosis 2" varchar(10) not null default '',
	"diagnosis 3" varchar(10) not null default '',
	"diagnosis 4" varchar(10) not null default '',
	"diagnosis 5" varchar(10) not null default '',
	"diagnosis 6" varchar(10) not null default '',
	"diagnosis 7" varchar(10) not null default '',
	"diagnosis 8" varchar(10) not null default '',
	"diagnosis 9" varchar(10) not null default '',
	"diagnosis 10" varchar(10) not null default '',
	"diagnosis 11" varchar(10) not null default '',
	"diagnosis 12" varchar(10) not null default '',
	"modifier 1" varchar(5) not null default '',
	"modifier 2" varchar(5) not null default '',
	"modifier 3" varchar(5) not null default '',
	"modifier 4" varchar(5) not null default ''
);
create index "billing detail billing" on "billing detail" ("billing", "item", "sub item");
create index "billing detail chart" on "billing detail" ("chart");

create table "history header" (
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"type" integer not null default 0,                   -- 1/2/3: billed to primary/secondary/tertiary
	"date printed" timestamp,
	"amount" numeric(12,2) not null default 0
);
create index "history header billing" on "history header" ("billing", "type");

------------------------------------------------------------------------------------------
-- A/R tracking (collections)
------------------------------------------------------------------------------------------

create table "collection assignmnt" (
	"collection asgnmt id" integer primary key,
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"user assigned" varchar(50) not null default '',
	"responsible party - patient" varchar(20) not null default '',
	"responsible party - guarantor" varchar(20) not null default '',
	"responsible party - insurance" varchar(20) not null default '',
	"responsible is" integer not null default 0,         -- 0 self, 1 patient, 2 guarantor, 0x10 insurance
	"balance type" varchar(1) not null default '',       -- 'I' insurance, 'P' patient
	"date assigned" timestamp,
	"assigned by" varchar(50) not null default '',
	"amount" numeric(12,2) not null default 0,
	"date completed" timestamp default null,             -- null = open
	"completed by" varchar(50) not null default '',
	"end amount" numeric(12,2) not null default 0,
	-- The code inserts '' and updates with ints (1 removed, 3 reassigned): SQL Server turns
	-- '' into 0 for an int column, PostgreSQL does not turn a text parameter into integer,
	-- but does store an int parameter in a varchar column.
	"complete reason" varchar(10) not null default '',
	"user reassigned" varchar(50) not null default '',
	"insurance responsible" integer not null default 0   -- 1..3 (Which Insurance Is Responsible + 1)
);
create index "collection assignmnt billing" on "collection assignmnt" ("billing");

create table "worklist task" (
	"work task id" integer primary key,
	"billing" integer not null default 0,
	"balance type" varchar(1) not null default '',
	"task code" varchar(20) not null default '',
	"date assigned" timestamp,
	"assigned by" varchar(50) not null default '',
	"date due" timestamp,
	"date completed" timestamp default null,             -- null = open
	"completed by" varchar(50) not null default ''
);
create index "worklist task billing" on "worklist task" ("billing");

create table "collection note" (
	"note id" integer primary key,
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"note" text not null default '',
	"lastupdateuser" varchar(50) not null default '',
	"lastupdatedate" timestamp
);
create index "collection note billing" on "collection note" ("billing");

create table "collection letter" (
	"letter queue id" integer primary key,
	"billing" integer not null default 0,
	"letter type" integer not null default 0,            -- 1 collection letter, 2 statement
	"responsible party - patient" varchar(20) not null default '',
	"responsible party - guarantor" varchar(20) not null default '',
	"responsible is" integer not null default 0,
	"balance type" varchar(1) not null default '',
	"chart" varchar(20) not null default '',
	"assigned by" varchar(50) not null default '',
	"date queued" timestamp default localtimestamp
);

-- The per-user A/R work tables, filled by sp_InsuranceAging / sp_PatientAging: one row per
-- billing detail line (item/sub item) of each billing with a balance, for [User].
-- Monetary columns are signed as [Extended]. Bucket k (1..5) is the aging bucket of
-- [Practice Setting] 3..6 (0-30, 31-60, 61-90, 91-120, > 120 days); [Detail Age Bucket] is
-- the 0-based index (0..4) of the line's bucket.
-- [Row Deleted]: 0/1 are shown, 3 = deleted this session.
create table "wrkinsuranceaging" (
	"user" varchar(50) not null default '',
	"billing num" integer not null default 0,
	"item" integer not null default 0,
	"sub item" integer not null default 0,
	"detail id" integer not null default 0,              -- [Billing Detail].[Unique ID]
	"row deleted" integer not null default 0,
	"chart num" varchar(20) not null default '',
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"birth date" timestamp,
	"provider name" varchar(100) not null default '',    -- rendering provider's name
	"responsible insurance" varchar(20) not null default '',
	"name" varchar(100) not null default '',             -- responsible insurance's name
	"phone" varchar(20) not null default '',             -- responsible insurance's phone
	"which insurance is responsible" integer not null default 0,  -- 0 primary, 1 secondary, 2 tertiary
	"insured is" integer not null default 0,
	"insured id" varchar(30) not null default '',
	"insured policy" varchar(30) not null default '',
	"billcreated" timestamp,
	"lastprinted" timestamp,
	"billtotalcharges" numeric(12,2) not null default 0,
	"billtotalpayments" numeric(12,2) not null default 0,
	"full billing total" numeric(12,2) not null default 0,
	"billing bucket 1 charges total" numeric(12,2) not null default 0,
	"billing bucket 2 charges total" numeric(12,2) not null default 0,
	"billing bucket 3 charges total" numeric(12,2) not null default 0,
	"billing bucket 4 charges total" numeric(12,2) not null default 0,
	"billing bucket 5 charges total" numeric(12,2) not null default 0,
	"billing bucket 1 payments total" numeric(12,2) not null default 0,
	"billing bucket 2 payments total" numeric(12,2) not null default 0,
	"billing bucket 3 payments total" numeric(12,2) not null default 0,
	"billing bucket 4 payments total" numeric(12,2) not null default 0,
	"billing bucket 5 payments total" numeric(12,2) not null default 0,
	"total adjust amount not shown" numeric(12,2) not null default 0,
	"item total" numeric(12,2) not null default 0,
	"shown item total" numeric(12,2) not null default 0,
	"detail total" numeric(12,2) not null default 0,
	"detail age bucket" integer not null default 0,
	"insurance portion" numeric(12,2) not null default 0
);
create index "wrkinsuranceaging user" on "wrkinsuranceaging" ("user", "billing num", "item", "sub item");

create table "wrkpatientaging" (
	"user" varchar(50) not null default '',
	"billing num" integer not null default 0,
	"item" integer not null default 0,
	"sub item" integer not null default 0,
	"detail id" integer not null default 0,              -- [Billing Detail].[Unique ID]
	"row deleted" integer not null default 0,
	"chart num" varchar(20) not null default '',
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"birth date" timestamp,
	"provider name" varchar(100) not null default '',    -- rendering provider's name
	"which insurance is responsible" integer not null default -1, -- -1 none, 0..2 pri/sec/ter
	"responsible is" integer not null default 0,         -- 0 self, 1 patient, 2 guarantor
	-- The responsible party is a patient or a guarantor: the other's columns stay null,
	-- since the queries pick with isnull(patient column, guarantor column).
	"rpcode" varchar(20) default null,                   -- responsible patient chart or guarantor code
	"responsible patient chart number" varchar(20) default null,
	"responsible patient last name" varchar(50) default null,
	"responsible patient first name" varchar(50) default null,
	"responsible patient middle initial" varchar(5) default null,
	"responsible patient home phone" varchar(20) default null,
	"responsible patient work phone" varchar(20) default null,
	"responsible patient work extension" varchar(10) default null,
	"responsible guarantor code" varchar(20) default null,
	"responsible guarantor last name" varchar(50) default null,
	"responsible guarantor first name" varchar(50) default null,
	"responsible guarantor middle initial" varchar(5) default null,
	"responsible guarantor home phone" varchar(20) default null,
	"responsible guarantor work phone" varchar(20) default null,
	"responsible guarantor work extension" varchar(10) default null,
	"last payment date" timestamp,
	"billcreated" timestamp,
	"lastprinted" timestamp,
	"billtotalcharges" numeric(12,2) not null default 0,
	"billtotalpayments" numeric(12,2) not null default 0,
	"full billing total" numeric(12,2) not null default 0,
	"billing bucket 1 charges total" numeric(12,2) not null default 0,
	"billing bucket 2 charges total" numeric(12,2) not null default 0,
	"billing bucket 3 charges total" numeric(12,2) not null default 0,
	"billing bucket 4 charges total" numeric(12,2) not null default 0,
	"billing bucket 5 charges total" numeric(12,2) not null default 0,
	"billing bucket 1 payments total" numeric(12,2) not null default 0,
	"billing bucket 2 payments total" numeric(12,2) not null default 0,
	"billing bucket 3 payments total" numeric(12,2) not null default 0,
	"billing bucket 4 payments total" numeric(12,2) not null default 0,
	"billing bucket 5 payments total" numeric(12,2) not null default 0,
	"total adjust amount not shown" numeric(12,2) not null default 0,
	"item total" numeric(12,2) not null default 0,
	"shown item total" numeric(12,2) not null default 0,
	"detail total" numeric(12,2) not null default 0,
	"detail age bucket" integer not null default 0,
	"patient portion" numeric(12,2) not null default 0
);
create index "wrkpatientaging user" on "wrkpatientaging" ("user", "billing num", "item", "sub item");

------------------------------------------------------------------------------------------
-- Settings and storage
------------------------------------------------------------------------------------------

-- Named strings by class/name/owner (filters of A/R Tracking and Patient Export).
create table "objectstorage" (
	"id" serial primary key,
	"class" varchar(100) not null default '',
	"name" varchar(200) not null default '',
	"owner" varchar(50) not null default '',
	"lastupdateuser" varchar(50) not null default '',
	"lastupdated" timestamp,
	"data" text not null default '',
	unique ("class", "name", "owner")
);

-- Global key/value strings (Charge Entry Messages: rules, screen lock, user settings).
create table "ltc_gt" (
	"key" varchar(200) primary key,
	"val" text not null default ''
);

-- Written by the host stand-in's LtCoreInterface.AuditLog_1.
create table "audit log" (
	"id" serial primary key,
	"chart" text not null default '',
	"billing" integer not null default 0,
	"item type" integer not null default 0,
	"log type" integer not null default 0,
	"description" text not null default '',
	"user" text not null default '',
	"logged" timestamp default localtimestamp
);

------------------------------------------------------------------------------------------
-- Rights
------------------------------------------------------------------------------------------

grant usage, create on schema public to welnenix;
grant usage, create on schema dbo to welnenix;
grant all on all tables in schema public to welnenix;
grant all on all tables in schema dbo to welnenix;
grant all on all sequences in schema public to welnenix;
grant all on all sequences in schema dbo to welnenix;
grant execute on all functions in schema public to welnenix;
grant execute on all functions in schema dbo to welnenix;

------------------------------------------------------------------------------------------
-- To come (from someone else), appended here:
--   * stored procedures sp_InsuranceAging / sp_PatientAging: functions called as
--     select sp_insuranceaging("user" => $1, parminagingbucket => $2, ...) that fill
--     "wrkinsuranceaging" / "wrkpatientaging" for the user (parameters: see
--     src/DalnoBex/Modules/ARTool2/MainPresenter.cs AddFilterParms);
--   * the dbo views dbo.view_DetailPortionsSplit and dbo.view_HeaderCopay
--     (Patient Export's patient balance);
--   * fnl_getrangelist(text) (the | separated code list as rows, for Patient Export's
--     hold code, diagnosis and A/R task filters).
-- Grant them to welnenix as above.
------------------------------------------------------------------------------------------
