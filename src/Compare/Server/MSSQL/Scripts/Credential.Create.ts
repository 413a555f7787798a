##remark Create credential <%~name%>
CREATE CREDENTIAL [<%~name%>] WITH IDENTITY = <%new.credential_identity%>
##include Credential.Principals.ts
