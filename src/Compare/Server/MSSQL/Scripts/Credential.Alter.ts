##remark Alter credential <%~name%>
##if not equal credential_identity
ALTER CREDENTIAL [<%~name%>] WITH IDENTITY = <%new.credential_identity%>
##endif
##include Credential.Principals.ts
