<%@ WebService Language="C#" Class="ExpenseApproval.ExpenseApprovalWorkflow_WebService" %>
