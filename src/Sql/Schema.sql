-- Tables that the library's own SQL reads and writes (SQL Server and SQLite alike).
-- The tables behind the Ado classes' hidden SQL are not here.
CREATE TABLE System_Configs (
    IsMainDB int NOT NULL,
    DBPartitionID int NOT NULL,
    PrecinctLastSyncDateTime datetime NULL,
    CustomerLastSyncDateTime datetime NULL,
    DataSyncState nvarchar(50) NULL
);

CREATE TABLE System_OperationLog (
    UserID bigint NOT NULL,
    Content nvarchar(2000) NULL,
    LogDateTime datetime NOT NULL
);

CREATE TABLE System_TimeMessage (
    UserID bigint NOT NULL,
    SendUserID bigint NULL,
    Title nvarchar(200) NULL,
    Url nvarchar(500) NULL,
    TypeID nvarchar(20) NULL,
    WorkID bigint NULL,
    SendDateTime datetime NULL,
    WakeDateTime datetime NULL,
    Content nvarchar(1000) NULL
);

CREATE TABLE System_SendMobile (
    Mobile nvarchar(50) NOT NULL,
    Content nvarchar(1000) NULL,
    CreateDateTime datetime NOT NULL
);

CREATE TABLE WF_Progress (
    ID bigint NOT NULL PRIMARY KEY,
    ProgressID bigint NOT NULL,
    FlowID bigint NOT NULL,
    BusinessID bigint NULL,
    Title nvarchar(200) NULL
);

CREATE TABLE WF_FlowStep (
    ID bigint NOT NULL PRIMARY KEY,
    FlowID bigint NOT NULL,
    StepID bigint NOT NULL,
    StepName nvarchar(100) NULL,
    StepFlag int NOT NULL,
    WakeStatus nvarchar(10) NULL
);

CREATE TABLE WF_StepAction (
    ID bigint NOT NULL PRIMARY KEY,
    FlowID bigint NOT NULL,
    StepID bigint NOT NULL,
    ActionID bigint NOT NULL,
    ActionFlag int NOT NULL,
    JumpStep bigint NOT NULL,
    AftStepStatus int NOT NULL,
    Relationship nchar(1) NULL
);

CREATE TABLE WF_StepUser (
    ID bigint NOT NULL PRIMARY KEY,
    FlowID bigint NOT NULL,
    StepID bigint NOT NULL,
    UserID bigint NOT NULL
);

CREATE TABLE WF_SubProgress (
    ID bigint NOT NULL PRIMARY KEY,
    ProgressID bigint NOT NULL,
    SubProgressID bigint NOT NULL,
    FlowID bigint NOT NULL,
    StepID bigint NOT NULL,
    StartDate datetime NULL,
    OperatorStatus int NOT NULL,
    Advice nvarchar(2000) NULL,
    UserID bigint NULL,
    DealDate datetime NULL,
    MessageID bigint NULL,
    WakeUserID nvarchar(200) NULL,
    WakeCount int NULL,
    Flag int NULL
);
